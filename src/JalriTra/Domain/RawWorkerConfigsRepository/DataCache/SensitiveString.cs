/*
 * Encrypts and decrypts a string with AES in CBC mode and stores the random IV in front of the
 * ciphertext as one Base64 string. WriteString encrypts the wrapped text and ReadString turns a
 * stored value back into plain text. Both build their cipher through CreateAes, so they share one
 * derived key.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace JalriTra.Domain.RawWorkerConfigsRepository.DataCache
{
    public class SensitiveString
    {
        private const int IV_LENGTH = 16;

        private readonly string _text;

        public SensitiveString()
        {
        }

        public SensitiveString(string text)
        {
            _text = text;
        }

        public string WriteString()
        {
            using (var aes = CreateAes())
            {
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(_text), aes.IV);
                // The stored layout is 16 IV bytes followed by the ciphertext, and ReadString
                // splits it again at IV_LENGTH.
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public string ReadString(string stored)
        {
            var bytes = Convert.FromBase64String(stored);
            using (var aes = CreateAes())
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(IV_LENGTH), bytes.AsSpan(0, IV_LENGTH)));
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            // The key is the 32-byte SHA-256 of machine name, a slash and user name, so text
            // written under one machine and account reads back only under the same pair.
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
            return aes;
        }
    }
}
