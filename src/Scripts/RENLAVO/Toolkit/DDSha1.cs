using System.Security.Cryptography;

namespace RENLAVO
{
    public class DDSha1
    {
        public static string ComputeSha1LowerCase(byte[] data)
        {
            return DDUtil.BytesToHexString(new SHA1CryptoServiceProvider().ComputeHash(data)).Substring(2).ToLowerInvariant();
        }
    }
}
