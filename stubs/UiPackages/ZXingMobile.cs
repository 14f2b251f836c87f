// Stands in for ZXing.Net.Mobile's camera scanner (ZXing.Mobile), which is not served here and has no camera to use:
// Scan answers the text that the host or a test queued in MobileBarcodeScanner.NextResult (as if that code had been held
// to the camera), or null - a cancelled scan - when nothing is queued.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using ZXing;

namespace ZXing.Mobile
{
    public partial class MobileBarcodeScanner
    {
        /// <summary>The code the next Scan reads; taken by that scan.</summary>
        public static string NextResult { get; set; }

        public MobileBarcodeScanner(Context context) { Context = context; }
        public Context Context { get; }
        public bool UseCustomOverlay { get; set; }
        public View CustomOverlay { get; set; }

        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            var text = NextResult;
            NextResult = null;
            var format = options?.PossibleFormats?.FirstOrDefault() ?? BarcodeFormat.QR_CODE;
            return Task.FromResult(text == null ? null : new Result(text, null, null, format));
        }

        public void Cancel() { }
    }

    public partial class MobileBarcodeScanningOptions
    {
        public bool? TryHarder { get; set; }
        public bool? AutoRotate { get; set; }
        public bool? UseFrontCameraIfAvailable { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }
}
