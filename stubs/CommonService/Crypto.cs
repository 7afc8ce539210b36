// Stand-in for CommonService.Utils.Crypto: MD5 through the framework.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonService.Utils.Crypto
{
    public static class EncryptUtils
    {
        /// <summary>
        /// Lower-case hex MD5 of the text's bytes in the given charset.
        /// </summary>
        public static string GetMD5(string text, string charset)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.GetEncoding(charset).GetBytes(text)));
        }
    }
}
