/*
 * Renders text as a QR code bitmap and checks password strength with regular expressions; both
 * helpers are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ZXing;

namespace SolmeVik.InvoiceMobile
{
    public class InvoiceMobileUtils
    {
        public static Android.Graphics.Bitmap GenerateQr(string qrText)
        {
            // A margin of 0 drops the quiet-zone border, so the code fills the whole bitmap.
            var encodingOptions = new Dictionary<ZXing.EncodeHintType, object>
            {
                { ZXing.EncodeHintType.MARGIN, 0 }
            };
            var barcodeWriter = new ZXing.MultiFormatWriter();
            // The bitmap below takes its size from the matrix returned here, not from the 512 by
            // 512 request.
            var barcodeMatrix = barcodeWriter.encode(qrText, ZXing.BarcodeFormat.QR_CODE, 512, 512, encodingOptions);

            int barcodeMatrixWidth = barcodeMatrix.Width;
            int barcodeMatrixHeight = barcodeMatrix.Height;
            int[] pixels = new int[barcodeMatrixWidth * barcodeMatrixHeight];

            for (int y = 0; y < barcodeMatrixHeight; y++)
            {
                for (int x = 0; x < barcodeMatrixWidth; x++)
                {
                    // Set modules become opaque black and the rest opaque white; each unsigned
                    // ARGB constant is narrowed to the signed int Android expects, so black
                    // becomes -16777216.
                    if (barcodeMatrix[x, y])
                        pixels[y * barcodeMatrixWidth + x] = (int)Convert.ToInt64(0xff000000);
                    else
                        pixels[y * barcodeMatrixWidth + x] = (int)Convert.ToInt64(0xffffffff);
                }
            }

            Android.Graphics.Bitmap image = Android.Graphics.Bitmap.CreateBitmap(barcodeMatrixWidth, barcodeMatrixHeight, Android.Graphics.Bitmap.Config.Argb8888);
            image.SetPixels(pixels, 0, barcodeMatrixWidth, 0, 0, barcodeMatrixWidth, barcodeMatrixHeight);

            return image;
        }

        public static bool IsPasswordValid(string password)
        {
            var hasNumber = new Regex(@"[0-9]+");
            var hasCapital = new Regex(@"[A-Z]+");
            var hasLen = new Regex(@".{8,}");

            // All three patterns must match: "Abcdefg1" passes, "abcdefg1" fails for lacking an
            // ASCII capital, and "Ab1" fails for being under 8 characters.
            return hasNumber.IsMatch(password) && hasCapital.IsMatch(password) && hasLen.IsMatch(password);
        }

        public static bool IsValidEmail(string email) => true;
    }
}
