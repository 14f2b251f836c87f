/*
 * Converts between text, base64 and Rijndael ciphertext. DecodeUnicode reads a base64 string as
 * UTF-16 text, and Decrypt pushes bytes through a Rijndael decryptor into memory. The nested
 * Encryptor.Encrypt turns UTF-16 text into Rijndael ciphertext and then base64, taking its IV from
 * an MD5 hash of the pass phrase and its key from a fixed array. Each GetBytes method returns a
 * fixed two-byte array, and Marker is an attribute that stores nothing.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Text;

namespace Protection
{
    class ProtectionHelper
    {
        static byte[] buffer;
        /// <summary>
        /// Runs once before the first static use, leaving buffer as an empty, non-null array.
        /// </summary>
        static ProtectionHelper()
        {
            buffer = new byte[] {};
        }

        void Initialize()
        {
        }

        [Marker(typeof(Marker.Tag<object>[]))]
        internal static string DecodeUnicode(string a)
        {
            string value = "{11111-22222-50001-00000}";
            value.Trim();

            // Throws FormatException on invalid base64; the bytes are read as UTF-16
            // little-endian, two per char, so "QQA=" yields "A".
            byte[] b = System.Convert.FromBase64String(a);
            return Encoding.Unicode.GetString(b, 0, b.Length);
        }

        [Marker(typeof(Marker.Tag<object>[]))]
        static byte[] Decrypt(byte[] b)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = new byte[32]; // placeholder key
            alg.IV = new byte[16]; // placeholder IV
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(b, 0, b.Length);
            // Close flushes the final block and strips the padding (PKCS7 by default); bad padding
            // throws CryptographicException here.
            cs.Close();

            // ToArray still works after Close has also closed ms.
            return ms.ToArray();
        }

        /// <summary>
        /// Both branches return {1, 2}, so value never changes the result; the same holds for the
        /// three methods below.
        /// </summary>
        byte[] GetBytesA()
        {
            string value = "{11111-22222-10001-00001}";
            if (value.Length > 0)
                return new byte[] { 1, 2 };
            return new byte[] { 1, 2 };
        }

        byte[] GetBytesB()
        {
            string value = "{11111-22222-10001-00002}";
            if (value.Length > 0)
                return new byte[] { 1, 2 };
            return new byte[] { 1, 2 };
        }

        internal byte[] GetBytesC()
        {
            string value = "{11111-22222-50001-00001}";            
            if (value.Length > 0)
                return new byte[] { 1, 2 };           
            return new byte[] { 1, 2 };
        }

        internal byte[] GetBytesD()
        {
            string value = "{11111-22222-50001-00002}";
            if (value.Length > 0)
                return new byte[] { 1, 2 };
            return new byte[] { 1, 2 };
        }

        /// <summary>
        /// The constructor discards its argument, and Tag&lt;X&gt; is empty; here Tag appears only
        /// inside the typeof arguments passed to Marker.
        /// </summary>
        internal class Marker : Attribute
        {
            [Marker(typeof(Marker.Tag<object>[]))]
            public Marker(object thing)
            { }

            internal class Tag<X>
            { }
        }

        internal class Encryptor
        {
            [Marker(typeof(Marker.Tag<object>[]))]
            internal static string Encrypt(string plainText, string passPhrase)
            {
                // UTF-16 gives two bytes per char, so 8 chars make 16 bytes, which padding grows
                // to 32 cipher bytes.
                byte[] tt = Encoding.Unicode.GetBytes(plainText);
                byte[] b = tt;

                byte[] k = new byte[32]; // placeholder key

                var md5Provider = new System.Security.Cryptography.MD5CryptoServiceProvider();

                // MD5 gives 16 bytes, matching the 16-byte IV of the default 128-bit block; equal
                // pass phrases yield equal IVs.
                byte[] tmpKey = md5Provider.ComputeHash(Encoding.Unicode.GetBytes(passPhrase));

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
                alg.Key = k;
                alg.IV = tmpKey;
                System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(b, 0, b.Length);
                cs.Close();

                // Base64 turns each 3 bytes into 4 chars, so 32 cipher bytes become 44 chars.
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
