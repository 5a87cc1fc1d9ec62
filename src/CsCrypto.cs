/*
 * Encrypts and decrypts strings with a cipher picked by CryptoKind in the constructor. Each call
 * goes to a private ICsCrypto implementation. Only AES128 is wired up; any other kind leaves the
 * implementation null, and then Encrypt and Decrypt return null. The AES128 class turns the key
 * string into a 16-byte array and uses that array as both key and IV, so output is Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace lanviNix;
public class CsCrypto
{
    private readonly CryptoKind cryptoKind;
    private ICsCrypto iCrypto;

    public CsCrypto(CryptoKind cryptoKind)
    {
        this.cryptoKind = cryptoKind;
        // Must run in the constructor because cryptoKind is readonly and the choice is never
        // redone later.
        SetICrypto();
    }

    private void SetICrypto()
    {
        switch (cryptoKind)
        {
            case CryptoKind.AES128:
                {
                    iCrypto = new AES128();
                    break;
                }
        }
    }

    public string Encrypt(string input, string key, Encoding encoding = null)
    {
        if (iCrypto is not null)
        {
            return iCrypto.Encrypt(input, key, encoding);
        }
        else
        {
            return null;
        }
    }

    public string Decrypt(string input, string key, Encoding encoding = null)
    {
        if (iCrypto is not null)
        {
            return iCrypto.Decrypt(input, key, encoding);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Both methods take an Encoding argument, but the AES128 implementation always uses UTF-8 for
    /// the key and the text.
    /// </summary>
    public interface ICsCrypto
    {
        string Encrypt(string input, string key, Encoding encoding);
        string Decrypt(string input, string key, Encoding encoding);
    }

    private class AES128 : ICsCrypto
    {
        public AES128()
        {
        }

        public string Encrypt(string textToEncrypt, string key, Encoding encoding)
        {
            var rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            rijndaelManaged.KeySize = 128;
            rijndaelManaged.BlockSize = 128;
            // Key text longer than 16 UTF-8 bytes is cut to the first 16 bytes. Shorter key text
            // is left-aligned and the rest is filled with zeros. For example, a 5-byte key gives 5
            // key bytes followed by 11 zero bytes.
            var numArray1 = Encoding.UTF8.GetBytes(key);
            var numArray2 = new byte[16];
            int length = numArray1.Length;
            if (length > numArray2.Length)
                length = numArray2.Length;
            Array.Copy((Array)numArray1, (Array)numArray2, length);
            rijndaelManaged.Key = numArray2;
            // The same derived bytes serve as the IV. Decrypt must derive them the same way to
            // reverse this.
            rijndaelManaged.IV = numArray2;
            var transform = rijndaelManaged.CreateEncryptor();
            var bytes = Encoding.UTF8.GetBytes(textToEncrypt);
            return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public string Decrypt(string textToDecrypt, string key, Encoding encoding)
        {
            var rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            rijndaelManaged.KeySize = 128;
            rijndaelManaged.BlockSize = 128;
            // The input must be valid Base64, or FromBase64String throws before any decryption.
            var s = Convert.FromBase64String(textToDecrypt);
            var numArray1 = Encoding.UTF8.GetBytes(key);
            var numArray2 = new byte[16];
            int length = numArray1.Length;
            if (length > numArray2.Length)
                length = numArray2.Length;
            Array.Copy((Array)numArray1, (Array)numArray2, length);
            rijndaelManaged.Key = numArray2;
            rijndaelManaged.IV = numArray2;
            var bytes = rijndaelManaged.CreateDecryptor().TransformFinalBlock(s, 0, s.Length);
            return Encoding.UTF8.GetString(bytes);
        }
    }
    
}
