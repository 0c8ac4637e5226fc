using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evlefen.Utility
{
    public class SecurityService : Interfaces.ISecurityService
    {
        private readonly string KeyOrSalt = "<BASE64_ENCRYPTION_KEY>";

        public string EncryptString(string StringToEncrypt)
        {
            try
            {
                var array = Encoding.UTF8.GetBytes(StringToEncrypt);
                var keyArray = Convert.FromBase64String(KeyOrSalt);
                var rDel = new RijndaelManaged { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7, BlockSize = 128, KeySize = 128, Key = keyArray };

                string base64;
                using (ICryptoTransform cTransform = rDel.CreateEncryptor())
                {
                    using (var encryptionStream = new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(encryptionStream, cTransform, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(array, 0, array.Length);
                            cryptoStream.FlushFinalBlock();
                            base64 = Convert.ToBase64String(encryptionStream.ToArray());
                        }
                    }
                }
                return BitConverter.ToString(Convert.FromBase64String(base64)).Replace("-", string.Empty);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string DecryptString(string StringToDecrypt)
        {
            try
            {
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
