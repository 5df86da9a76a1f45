/*
 * Turns a string into Base64 ciphertext and back with one key, derived on every call from the
 * configured passphrase and a fixed salt. encrypt writes a fresh random IV before the encrypted
 * UTF-8 bytes, and decrypt expects exactly that layout.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlmeRia
{
    // The reversible cipher behind ClsSecurity: AES, key derived from this installation's passphrase (setting CryptPassphrase), IV stored first
    public static class Crypt
    {
        private static readonly string Passphrase = ConfigurationManager.AppSettings["CryptPassphrase"];
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("SeltaDor.Salt");

        public static string encrypt(string plainText)
        {
            using (Aes aes = Create())
            using (MemoryStream output = new MemoryStream())
            {
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(data, 0, data.Length);
                }
                // ToArray runs after the CryptoStream is disposed, because disposal writes the
                // final padded block; read any earlier, the output would lack it.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string decrypt(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Create())
            {
                // AES blocks are 128 bits, so the IV is the first 16 bytes. For example,
                // encrypting "Hello" gives 16 + 16 = 32 bytes, or 44 Base64 characters.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes Create()
        {
            Aes aes = Aes.Create();
            // 10000 PBKDF2 iterations; the 32 bytes taken make an AES-256 key.
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(Passphrase, Salt, 10000))
            {
                aes.Key = key.GetBytes(32);
            }
            return aes;
        }
    }
}
