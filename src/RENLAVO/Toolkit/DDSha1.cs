/*
 * Hashes bytes with SHA-1 and returns DDUtil's hex text of the digest, minus its first two
 * characters, in lowercase.
 */
using System.Security.Cryptography;

namespace RENLAVO
{
    public class DDSha1
    {
        public static string ComputeSha1LowerCase(byte[] data)
        {
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                return DDUtil.BytesToHexString(sha1.ComputeHash(data)).Substring(2).ToLowerInvariant();
            }
        }
    }
}
