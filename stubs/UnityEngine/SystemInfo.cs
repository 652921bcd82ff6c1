// Stand-in for UnityEngine (Unity engine): SystemInfo, with this machine's plain values.
using System;
using System.IO;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum DeviceType
    {
        Desktop
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// A fixed string, where Unity reports the machine's model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " 64bit" : ""); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get { return CpuInfo("model name") ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static int processorFrequency
        {
            get
            {
                double mhz;
                // Reads /proc, so this and systemMemorySize give 0 where those files don't exist,
                // unlike Unity, which reports real values on every platform.
                return double.TryParse(CpuInfo("cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz) ? (int)mhz : 0;
            }
        }

        public static int systemMemorySize
        {
            get
            {
                string line = ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:"));
                long kb;
                return line != null && long.TryParse(new string(line.Where(char.IsDigit).ToArray()), out kb) ? (int)(kb / 1024) : 0;
            }
        }

        /// <summary>
        /// Fixed values of a null graphics device, whatever hardware the machine has.
        /// </summary>
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return ""; } }
        public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.Null; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }

        static string CpuInfo(string aName)
        {
            string line = ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith(aName));
            return line == null ? null : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        static string[] ReadLines(string aPath)
        {
            return File.Exists(aPath) ? File.ReadAllLines(aPath) : new string[0];
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null,
    }
}
