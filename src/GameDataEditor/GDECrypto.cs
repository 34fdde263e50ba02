/*
 * Turns password-encrypted bytes back into UTF-8 text. Decrypt derives a 256-bit key from Pass and
 * Salt, then runs Rijndael in CBC mode with IV over the input. The three public fields must be set
 * before Decrypt is called, because the constructor leaves them unset.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDECrypto
    {
        /// <summary>
        /// This is a size in bits. Decrypt divides it by 8, so the key derivation is asked for 32
        /// bytes.
        /// </summary>
        public const int KEY_LENGTH = 256;
    
        public byte[] Salt;
        public byte[] IV;
        public string Pass;
        
        public GDECrypto()
        {
        }
        
        public string Decrypt( byte[] cipherTextBytes )
        {
            // The result stays empty if any step throws, because the catch logs the exception and
            // falls through to the return.
            string result = string.Empty;
            try
            {
                byte[] keyBytes = new Rfc2898DeriveBytes(Pass, Salt).GetBytes(KEY_LENGTH/8);
                // The buffer is sized to the ciphertext, since decrypted text is never longer than
                // it. decryptedLength marks how much of the buffer holds real text.
                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                using (RijndaelManaged mgr = new RijndaelManaged())
                {
                    mgr.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = mgr.CreateDecryptor(keyBytes, IV))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                int decryptedLength = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                result = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedLength);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException( e );
            }
            return result;
        }
    }
}
