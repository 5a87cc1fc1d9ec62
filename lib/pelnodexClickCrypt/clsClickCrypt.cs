// The program's keyed encryption (pelnodexClickCrypt.dll): AES-256-CBC under a key and IV derived
// from the caller's key text; the cipher text is Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace pelnodexClickCrypt
{
    public class clsClickCrypt
    {
        static Aes Create(string key)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
                aes.Key = hash;
                aes.IV = new byte[16];
                Array.Copy(hash, 16, aes.IV, 0, 16);
            }
            return aes;
        }

        /// <summary>Empty text stays empty.</summary>
        public string HiraEncryption(ref string key, ref string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            using (var aes = Create(key))
            {
                var plain = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>Text that is not a cipher of this key comes back unchanged.</summary>
        public string HiraDecryption(ref string key, ref string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            try
            {
                using (var aes = Create(key))
                {
                    var cipher = Convert.FromBase64String(value);
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (FormatException) { return value; }
            catch (CryptographicException) { return value; }
        }
    }
}
