/*
 * Hashes a byte array with MD5 and renders the 16-byte digest as a 32-character lowercase
 * hexadecimal string.
 */
using System.Text;
using System.Security.Cryptography;

namespace RENLAVO
{
    /// <summary>
    /// 在c#security(c#安全)中，有一种很容易使用的东西叫做MD5，一个 MD5值是一经计算就不会变的特定代码，而且不能被转换成原来值的形式。
    /// 计算任何一个特定字符串的MD5值都能产生同样的32位结果。然而，用MD5结果不可能计算出原始的字符串。
    /// 需要输入"System.Security.Cryptography"这个引用，此引用包含很多不同的加密服务提供的类。需要调用"Syetem.Security.Cryptography"类
    /// MD5、 SHA1、 SHA256、SHA384、SHA512、 RIPMD160、 HMACSHA1
    /// </summary>
    public class DDMd5
    {
        /// <summary>
        /// The provider is disposed right after ComputeHash, so each call builds and releases its
        /// own instance.
        /// </summary>
        public static string ComputeMd5LowerCase(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            MD5 retMd5 = new MD5CryptoServiceProvider();
            byte[] buffer = retMd5.ComputeHash(data);
            retMd5.Dispose();
            sb.Remove(0, sb.Length);
            for (int i = 0; i < buffer.Length; i++)
            {
                // "x2" pads every byte to two digits, so 0x0A becomes "0a" rather than "a", which
                // keeps the result at exactly 32 characters.
                sb.AppendFormat("{0:x2}", buffer[i]);//小写x表示输出16进制时字母小写
            }
            return sb.ToString();
        }
    }
}
