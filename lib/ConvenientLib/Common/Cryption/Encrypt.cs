// ConvenientLib: the maker's general helper library. One-way hashing.
using System.Security.Cryptography;
using System.Text;

namespace ConvenientLib.Common.Cryption
{
    public static class Encrypt
    {
        /// <summary>SHA-256 of the UTF-8 text as 64 lower-case hex digits (null hashes as "").</summary>
        public static string Sha256(string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
