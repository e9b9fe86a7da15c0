using System;
using System.Security.Cryptography;
using System.Text;

namespace RocketLauncher.UI.Updater
{
    /// <summary>
    /// Decrypts the lines of the update index. Each line is AES (256-bit key, CBC, PKCS7
    /// padding) over the UTF-8 text, written as Base64. The key and IV below belong to this
    /// project's update protocol: the index must be produced with the same pair.
    /// </summary>
    public class SimpleAES
    {
        private byte[] Key = { 86, 28, 61, 7, 21, 183, 0, 169, 252, 54, 209, 33, 108, 231, 250, 44, 41, 247, 59, 110, 222, 104, 244, 147, 184, 113, 37, 130, 178, 107, 243, 185 };
        private byte[] Vector = { 12, 74, 197, 73, 252, 97, 72, 219, 167, 202, 43, 28, 202, 131, 194, 191 };

        private RijndaelManaged rm;
        private ICryptoTransform DecryptorTransform;
        private UTF8Encoding UTFEncoder;

        public SimpleAES()
        {
            rm = new RijndaelManaged();
            DecryptorTransform = rm.CreateDecryptor(this.Key, this.Vector);
            UTFEncoder = new UTF8Encoding();
        }

        /// <summary>
        /// The text of one encrypted index line. Throws on a line that is not valid Base64 or was
        /// not encrypted with this key.
        /// </summary>
        public string Decrypt(string EncryptedString)
        {
            byte[] encrypted = Convert.FromBase64String(EncryptedString.Trim());
            // TransformFinalBlock handles the whole line and leaves the transform ready for the
            // next one.
            byte[] decrypted = DecryptorTransform.TransformFinalBlock(encrypted, 0, encrypted.Length);
            return UTFEncoder.GetString(decrypted);
        }

        /// <summary>
        /// Frees the cipher objects. The instance cannot decrypt afterwards.
        /// </summary>
        public void releaseObjects()
        {
            if (DecryptorTransform != null)
            {
                DecryptorTransform.Dispose();
                DecryptorTransform = null;
            }
            if (rm != null)
            {
                rm.Dispose();
                rm = null;
            }
        }
    }
}
