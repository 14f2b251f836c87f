/*
 * Provides a button that, when clicked, checks its activity's camera permission and then opens a
 * ZXing scanner limited to QR codes, shown with a custom overlay. Clicks go from OnButtonClick to
 * InitScan. The scanner is kept in a field so the overlay's close button can cancel the running
 * scan. Non-empty decoded text is trimmed and delivered through OnScanComplete inside
 * SmartQRDataArg. Errors are shown to the user instead of being thrown.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SolmeVik.Droid.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ZXing.Mobile;

namespace SolmeVik.Droid.Controls
{
    public class SmartScanQRButton : Android.Widget.Button
    {
        private Activity activity;
        /// <summary>
        /// Holds the scanner created by the latest InitScan so that OnCloseClick can cancel it. It
        /// is replaced on each scan.
        /// </summary>
        private MobileBarcodeScanner scanner;
        /// <summary>
        /// Raised only when the scan yields non-empty text. The sender passed is the ZXing result,
        /// not the button.
        /// </summary>
        public event EventQRScaneHandler OnScanComplete;
        public SmartScanQRButton(Context context) : base(context)
        {
            activity = context as Activity;
            Initialize();
        }
        public SmartScanQRButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context as Activity;
            Initialize();
        }
        public SmartScanQRButton(Context context, IAttributeSet attrs, int defStyleAtr) : base(context, attrs, defStyleAtr)
        {
            activity = context as Activity;
            Initialize();
        }
        public SmartScanQRButton(Context context, IAttributeSet attrs, int defStyleAtr, int defStyleRes) : base(context, attrs, defStyleAtr, defStyleRes)
        {
            activity = context as Activity;
            Initialize();
        }
        /// <summary>
        /// All four constructors call this, so the button gets its click handler however it is
        /// created, including from a layout.
        /// </summary>
        private void Initialize()
        {
            Click += OnButtonClick;
        }
        /// <summary>
        /// Multiplies dp by the screen density and truncates the result. With density 2.0, 240 dp
        /// gives 480 px.
        /// </summary>
        private int DpToPx(double a)
        {
            int iNum = 0;
            iNum = (int)(a * Application.Context.Resources.DisplayMetrics.Density);
            return iNum;
        }
        private bool HasCameraPermission()
        {
            bool b = false;
            b = activity.CheckSelfPermission(Manifest.Permission.Camera) == Permission.Granted;
            return b;
        }
        /// <summary>
        /// Without permission, it either offers a settings shortcut when a rationale should be
        /// shown or requests the permission with request code 1, then returns. The scan only starts
        /// on a later click.
        /// </summary>
        private async void InitScan()
        {
            if (!HasCameraPermission())
            {
                if (activity.ShouldShowRequestPermissionRationale(Manifest.Permission.Camera))
                {
                    UserInterfaceUtils.ShowQuestion(activity, "Камер ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Camera", "Камер ашиглах зөвшөөрөл хийгдээгүй байна", new Action(() =>
                    {
                        // The confirm action opens this app's system details page, where the
                        // camera permission can be granted by hand.
                        Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                        intent.AddFlags(ActivityFlags.NewTask);
                        Android.Net.Uri uri = Android.Net.Uri.FromParts("package", new ContextWrapper(activity).PackageName, null);
                        intent.SetData(uri);
                        Android.App.Application.Context.StartActivity(intent);
                    }));
                }
                else
                {
                    activity.RequestPermissions(new string[] { Manifest.Permission.Camera }, 1);
                }
                return;
            }
            try
            {
                ZXing.Result result = null;
                ZXing.Result scanResult = null;
                scanner = new ZXing.Mobile.MobileBarcodeScanner(activity);
                scanner.UseCustomOverlay = true;
                // The inflated layout replaces the default scanner UI. Its close button and scan
                // line are wired before scanning starts.
                var Con = activity.LayoutInflater.Inflate(Resource.Layout.qr_scanner_camera, null);
                var nenButton = Con.FindViewById<SmartButton>(Resource.Id.btnClose);
                ImageView scaner_line = Con.FindViewById<ImageView>(Resource.Id.imgLine);
                scanner.CustomOverlay = Con;
                nenButton.Click += OnCloseClick;
                //start line animatior
                var anim = Android.Animation.ObjectAnimator.OfFloat(scaner_line, "Y", 0.0f, DpToPx(240.0f));
                // The line slides from the top to 240 dp down in 2.5 s at constant speed. It
                // restarts from the top forever, because RepeatCount -1 means infinite.
                anim.SetDuration(2500);
                anim.RepeatCount = -1;
                anim.SetInterpolator(new Android.Views.Animations.LinearInterpolator());
                anim.RepeatMode = Android.Animation.ValueAnimatorRepeatMode.Restart;
                anim.Start();
                MobileBarcodeScanningOptions opts = new MobileBarcodeScanningOptions()
                {
                    TryHarder = true,
                    AutoRotate = false,
                    UseFrontCameraIfAvailable = false,
                    PossibleFormats = new List<ZXing.BarcodeFormat>
                    {
                        ZXing.BarcodeFormat.QR_CODE
                    }
                };
                var task = scanner.Scan(opts);
                scanResult = await task;
                result = scanResult;
                // A null result or empty text raises no event, so a scan that ends without a code
                // is silent.
                if (result != null && !string.IsNullOrEmpty(result.Text))
                {
                    if (OnScanComplete != null)
                    {
                        OnScanComplete(result, new SmartQRDataArg { Result = result.Text.Trim() });
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure during setup or scanning is shown in a dialog, since this async void
                // method cannot pass it to the caller.
                UserInterfaceUtils.ShowError(activity, ex, "Алдаа");
            }
        }
        private void OnButtonClick(object a, EventArgs e)
        {
            InitScan();
        }
        private void OnCloseClick(object a, EventArgs e)
        {
            // Guards against a close click before any scan has started.
            if (scanner != null)
            {
                scanner.Cancel();
            }
        }
        public delegate void EventQRScaneHandler(object sender, SmartQRDataArg args);
    }
    public class SmartQRDataArg
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string result;
        public string Result { get => result; set => result = value; }
    }
}
