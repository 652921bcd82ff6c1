using System.Text;
using System.Security.Cryptography;

namespace RENLAVO
{
    public class DDSha1
    {
        public static string ComputeSha1LowerCase(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            SHA1 retSha1 = new SHA1CryptoServiceProvider();
            byte[] buffer = retSha1.ComputeHash(data);
            for (int i = 0; i < buffer.Length; i++)
            {
                sb.AppendFormat("{0:x2}", buffer[i]);
            }
            return sb.ToString();
        }
    }
}
