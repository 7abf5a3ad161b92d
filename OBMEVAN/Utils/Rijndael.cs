/*
 * Encrypts and decrypts strings through one lazily created instance that uses the same fixed key
 * in both directions. Encrypt puts a fresh IV before the cipher text and Base64-encodes the
 * result. Decrypt reads that IV back from the front, so only Encrypt's output can be decrypted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Rijndael (AES-256, CBC) cipher of stored secrets such as the door passwords: Encrypt gives
    /// Base64 text (a random IV followed by the cipher text), Decrypt turns it back.
    /// </summary>
    public class Rijndael
    {
        private static Rijndael m_instatnce;

        /// <summary>
        /// The program's own key.
        /// </summary>
        private static readonly byte[] m_key = Encoding.ASCII.GetBytes("OBMEVAN-Access#Door$Pwd&Key2026!");

        private Rijndael()
        {
        }

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static Rijndael Instatnce
        {
            get
            {
                if (m_instatnce == null)
                {
                    m_instatnce = new Rijndael();
                }
                return m_instatnce;
            }
        }

        /// <summary>
        /// 加密; null or "" stays "".
        /// </summary>
        public string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return "";
            }
            using (RijndaelManaged cipher = new RijndaelManaged())
            {
                cipher.Key = m_key;
                // A new random IV on each call means encrypting the same text twice gives
                // different output.
                cipher.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(cipher.IV, 0, cipher.IV.Length);
                    // Disposing the CryptoStream writes the final padded block, so ms.ToArray must
                    // run after this using block ends.
                    using (CryptoStream cs = new CryptoStream(ms, cipher.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(plainText);
                        cs.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// 解密; "" stays "".
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }
            byte[] data = Convert.FromBase64String(cipherText);
            using (RijndaelManaged cipher = new RijndaelManaged())
            {
                // RijndaelManaged uses a 128-bit block by default, so this reads a 16-byte IV
                // prefix, the same length Encrypt wrote.
                byte[] iv = new byte[cipher.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                cipher.Key = m_key;
                cipher.IV = iv;
                using (ICryptoTransform decryptor = cipher.CreateDecryptor())
                {
                    // Only the bytes after the IV prefix are decrypted, as one final block.
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
