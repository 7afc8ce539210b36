using System;
using System.Security.Cryptography;
using System.Text;

namespace SyraLia.Utils
{
    /// <summary>
    /// RSA signing for the MHKY login password.
    /// </summary>
    public class RSAUtilHbyz
    {
        /// <summary>
        /// SHA256withRSA (PKCS#1 v1.5) signature, in Base64, of the content's bytes in charset.
        /// privateKey is the Base64 text of a PKCS#8 private key; whitespace in it is ignored.
        /// </summary>
        public static string sign(string content, string privateKey, string charset)
        {
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(privateKey), out _);
                byte[] data = Encoding.GetEncoding(charset).GetBytes(content);
                return Convert.ToBase64String(rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            }
        }
    }
}
