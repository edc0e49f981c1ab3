/*
 * Process-wide static helpers. Log configures log4net from the application's XML configuration on
 * first use. Cryptography converts text to and from uppercase hex AES ciphertext. Encrypt and
 * Decrypt both derive their key and IV from the key string through CreateAes, so a value decrypts
 * only with the same key string that encrypted it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SNFramework.Net.SNFramework.Core
{
    public static class Log
    {
        private static bool initialized;

        /// <summary>
        /// The static flag turns every call after the first into a no-op.
        /// </summary>
        public static void EnsureInitialized()
        {
            if (!initialized)
            {
                log4net.Config.XmlConfigurator.Configure();
                initialized = true;
            }
        }
    }

    public static class Cryptography
    {
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                byte[] input = Encoding.UTF8.GetBytes(text);
                byte[] output = aes.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                // BitConverter gives "0A-1B-…"; removing the dashes leaves two uppercase hex
                // digits per byte, so a 16-byte block becomes 32 characters.
                return BitConverter.ToString(output).Replace("-", "");
            }
        }

        public static string Decrypt(string text, string key)
        {
            // Reverses Encrypt's hex encoding with two characters per byte. A trailing odd
            // character is dropped by the integer division, and a non-hex pair makes
            // Convert.ToByte throw.
            byte[] input = new byte[text.Length / 2];
            for (int i = 0; i < input.Length; i++)
            {
                input[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            using (Aes aes = CreateAes(key))
            {
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(input, 0, input.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            // SHA-256 gives 32 bytes, so the key size is AES-256 whatever the length of the key
            // string.
            byte[] hash = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(key));
            aes.Key = hash;
            // MD5 of the hash gives 16 bytes, the AES block size the IV needs. Because it is
            // derived from the key, the same text and key always produce the same ciphertext.
            aes.IV = new MD5CryptoServiceProvider().ComputeHash(hash);
            return aes;
        }
    }
}
