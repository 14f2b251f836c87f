using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SolmeVik.FENVOTRO.Utils
{
    public class CryptoUtils
    {
        //any string u want to XOR encrypt
        public static string Xor(string text, int key = 129)
        {
            var outText = new StringBuilder(text);
            var inText = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                var ch = outText[i];
                // The char is widened to int for the XOR and cast back, so with key 129 'A' (65)
                // becomes 192; XORing 192 with 129 again gives back 65.
                ch = (char)(ch ^ key);
                inText.Append(ch);
            }
            var output = inText.ToString();
            return output;
        }

        //AES Symmetric key algorithm (Standard .net libraries)        
        private static SymmetricAlgorithm GetSymmetricAlgorithm()
        {
            return new AesManaged();
        }

        //generate a vector
        private static byte[] GenerateIv()
        {
            return Encoding.UTF8.GetBytes("1234567812345678");
        }

        //generate a salt
        private static byte[] GenerateSalt()
        {
            return Encoding.UTF8.GetBytes("1234567812345678");
        }

        public static byte[] Encrypt(string value)
        {
            // The IV and salt helpers return the same bytes on every call, so Decrypt can rebuild
            // the key and IV without any stored state.
            return EncryptBytes(value, GenerateIv(), GenerateSalt());
        }

        internal static byte[] EncryptBytes(string a, byte[] b, byte[] c)
        {
            byte[] bytes;

            if (a == null || a.Length <= 0)
            {
                throw new ArgumentNullException("Encryption value is empty !");
            }

            if (b == null || b.Length == 0)
            {
                throw new ArgumentNullException("Encryption salt is empty !");
            }

            if (c == null || c.Length == 0)
            {
                throw new ArgumentNullException("Encryption pass is empty !");
            }

            {
                // Here b acts as the PBKDF2 password and c as its salt; taking 16 derived bytes
                // below gives an AES-128 key.
                var rfc2898DeriveBytes = new Rfc2898DeriveBytes(b, c, 1000);
                using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm())
                {
                    symmetricAlgorithm.Key = rfc2898DeriveBytes.GetBytes(16);
                    // c also serves as the IV, so it must be 16 bytes, the AES block size, or the
                    // setter throws.
                    symmetricAlgorithm.IV = c;
                    using (var memoryStream = new MemoryStream())
                    {
                        var cryptoTransform = symmetricAlgorithm.CreateEncryptor(symmetricAlgorithm.Key, symmetricAlgorithm.IV);
                        using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                        {
                            using (var streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(a);
                            }
                            // The array is read only after the writer is disposed, because
                            // disposing flushes the CryptoStream and writes the final PKCS7-padded
                            // block; 5 ASCII characters encrypt to 16 bytes and 16 characters to
                            // 32.
                            bytes = memoryStream.ToArray();
                        }
                    }
                }
            }
            return bytes;
        }

        public static string Decrypt(byte[] value)
        {       // Decrypt to string
            // Uses the same fixed IV and salt as Encrypt, which is what lets it recover text that
            // Encrypt produced.
            return Decrypt(value, GenerateIv(), GenerateSalt());
        }
        private static string Decrypt(byte[] a, byte[] b, byte[] c)
        {
            string result;
            if (a == null || a.Length == 0)
            {
                throw new ArgumentNullException("encryption value is empty !");
            }

            if (b == null || b.Length == 0)
            {
                throw new ArgumentNullException("encryption salt is empty !");
            }

            if (c == null || c.Length == 0)
            {
                throw new ArgumentNullException("encryption pass is empty !");
            }

            {
                var rfc2898DeriveBytes = new Rfc2898DeriveBytes(b, c, 1000);
                using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm())
                {
                    symmetricAlgorithm.Key = rfc2898DeriveBytes.GetBytes(16);
                    symmetricAlgorithm.IV = c;
                    // This must mirror EncryptBytes exactly, with the same key derivation and c as
                    // the IV; ReadToEnd then strips the padding and decodes UTF-8 text, matching
                    // the StreamWriter default.
                    ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateDecryptor(symmetricAlgorithm.Key, symmetricAlgorithm.IV);
                    using (var memoryStream = new MemoryStream(a))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                        {
                            using (var sr = new StreamReader(cryptoStream))
                            {
                                result = sr.ReadToEnd();
                            }
                        }
                    }
                }
            }
            return result;
        }

        public static string HashByteToString(byte[] returnBytes)
        {
            if (returnBytes != null)
            {
                var builder = new StringBuilder(returnBytes.Length * 2);
                for (var i = 0; i < returnBytes.Length; i++)
                {
                    var b = returnBytes[i];
                    // Each byte becomes two hex digits that are uppercased below: {0x0A, 0xFF}
                    // gives "0x0AFF", an empty array gives "0x", and null gives an empty string.
                    builder.AppendFormat("{0:x2}", b);
                }
                var token2 = "0x" + builder.ToString().ToUpper();
                return token2;
            }

            return string.Empty;
        }

        public static byte[] HashBytes(string plaintext)
        {
            // Appending "" turns null into an empty string, so null and empty input hash alike;
            // the text is encoded as UTF-16 little-endian, and MD5 then yields a 16-byte digest.
            var data = Encoding.Unicode.GetBytes(plaintext + "");
            var md5Hasher = new MD5CryptoServiceProvider();
            var returnBytes = md5Hasher.ComputeHash(data);
            return returnBytes;
        }

        public static string GenerateHmac(string apiSecret, string token)
        {
            var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(apiSecret));
            var b = hmac.ComputeHash(Encoding.UTF8.GetBytes(token));
            // The 32-byte HMAC is keyed with the UTF-8 bytes of apiSecret, and lowercasing fixes
            // the hex case whatever the converter returns.
            return Conversion.ConvertByteArrayToHexString(b).ToLower();
        }
    }
}
