/*
 * Converts a string to uppercase hex of AES-128 ECB ciphertext under a fixed base64 key held in
 * the class; EncryptString UTF-8 encodes the text, streams it through the encryptor and returns an
 * empty string on any exception.
 */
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
                var plainBytes = Encoding.UTF8.GetBytes(StringToEncrypt);
                var keyArray = Convert.FromBase64String(KeyOrSalt);
                var rijndael = new RijndaelManaged { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7, BlockSize = 128, KeySize = 128, Key = keyArray };

                byte[] encrypted;
                using (ICryptoTransform cTransform = rijndael.CreateEncryptor())
                {
                    using (var encryptionStream = new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(encryptionStream, cTransform, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                            // Writes the PKCS7-padded final block, so a 5-byte input yields 16
                            // bytes and a 16-byte input yields 32.
                            cryptoStream.FlushFinalBlock();
                            encrypted = encryptionStream.ToArray();
                        }
                    }
                }
                // Dashed pairs like 0A-1B lose their dashes, giving two hex characters per
                // ciphertext byte.
                return BitConverter.ToString(encrypted).Replace("-", string.Empty);
            }
            catch (Exception)
            {
                // Reached for null input, since GetBytes throws on null, or for a key that fails
                // base64 decoding or sizing.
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
