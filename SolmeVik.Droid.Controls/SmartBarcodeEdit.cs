/*
 * Builds a horizontal input row: a single-line text field that fills the free width, followed by a
 * button panel with search and camera-scan buttons, plus list and keyboard buttons added on
 * request through AddButton. Typing, scanning and the search click all end in EditValueChanged,
 * while EditValueChanging fires on every raw text change. A scan opens a ZXing camera scanner with
 * a custom overlay, and the overlay's close button cancels the scanner held in a shared field. The
 * awaited scan result is written into the text field. The list and keyboard buttons only raise
 * ShowListEvent and ShowKeyboardEvent for the host to handle.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZXing.Common;
using ZXing.Mobile;
using Resource = SolmeVik.Droid.Controls.Resource;
using String = System.String;

using SolmeVik.Droid.Core;

namespace SolmeVik.Droid.Controls
{
    public class SmartBarcodeEdit : LinearLayout
    {
        public enum ShowButton
        {
            List,Keyboard
        }
        /// <summary>
        /// These are public delegate fields, not events, so any holder can assign or replace them.
        /// Each one is invoked only after a null check.
        /// </summary>
        public EventHandler EditValueChanged, EditValueChanging, ShowListEvent, ShowKeyboardEvent;
        SmartEditText editText;
        LinearLayout buttonPanel;
        SmartButton barcodeButton, searchButton, listButton, keyboardButton;
        /// <summary>
        /// A new scanner is stored here on each scan so OnCloseButtonClick can cancel the one that
        /// is running. The field is null until the first scan.
        /// </summary>
        MobileBarcodeScanner scanner;
        Context hostContext;
        public SmartEditText EditText { get => editText; set => editText = value; }
        /// <summary>
        /// When true, the camera button stays visible, but clicking it shows a warning instead of
        /// starting a scan.
        /// </summary>
        public bool IsHideCameraButton { get => hideCameraButton; set { hideCameraButton = value; } }
        private bool hideCameraButton;
        private string hint;
        public string Hint { get => hint; set { hint = value; } }
        private bool allowAutoSearch = false;
        /// <summary>
        /// When true, every finished text edit raises EditValueChanged. When false, the event waits
        /// for a newline in the text or for a search click.
        /// </summary>
        public bool AllowAutoSearch { get => allowAutoSearch; set { allowAutoSearch = value; } }

        public SmartBarcodeEdit(Context context, IAttributeSet attrs) : base(context, attrs)
        {

            try
            {
                // The context is kept because AddButton, the scanner and the warning dialogs all
                // need it after construction.
                hostContext = context;
                Orientation = Android.Widget.Orientation.Horizontal;
                this.SetPadding(10, 10, 10, 10);
                SetGravity(GravityFlags.Center);

                LinearLayout editLayout = new LinearLayout(context);
                // Weight 1 lets the edit area take whatever width the wrap-content button panel
                // leaves over.
                editLayout.LayoutParameters = new LayoutParams(
                    LayoutParams.MatchParent, LayoutParams.MatchParent, 1);

                editLayout.SetGravity(GravityFlags.End | GravityFlags.CenterVertical);
                editText =
                new SmartEditText(context)
                {
                    LayoutParameters = new LayoutParams(new ViewGroup.LayoutParams(LayoutParams.MatchParent,
                        LayoutParams.MatchParent)),
                    Gravity = GravityFlags.Left | GravityFlags.Center,
                }; editLayout.AddView(editText);

                editText.SetPadding(10, 10, 10, 10);
                editText.SetLines(1);
                editText.SetCursorVisible(true);
                // Falls back to "..." whenever Hint is null or empty at this point.
                editText.Hint = string.IsNullOrEmpty(Hint) ? "..." : Hint;

                // Both handlers are attached before any text is set, so later programmatic writes
                // also pass through them.
                editText.AfterTextChanged += OnEditAfterTextChanged;
                editText.TextChanged += OnEditTextChanged;

                AddView(editLayout);

                buttonPanel = new LinearLayout(context);
                // The panel height is fixed at 80 pixels to match the 80x80 buttons placed in it.
                buttonPanel.LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, 80);

                buttonPanel.SetGravity(GravityFlags.End | GravityFlags.CenterVertical);

                searchButton = new SmartButton(context) {
                    LayoutParameters = new LinearLayout.LayoutParams(80, 80),
                    Gravity = GravityFlags.Center,
                    
                };searchButton.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "ic_search", "drawable"));
                buttonPanel.AddView(searchButton);
                searchButton.SetPadding(10, 10, 10, 10);
                searchButton.Click += OnSearchButtonClick;

                barcodeButton = new SmartButton(context);
                barcodeButton.LayoutParameters = new LinearLayout.LayoutParams(80, 80);
                buttonPanel.AddView(barcodeButton); barcodeButton.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "ic_barcode", "drawable"));
                barcodeButton.SetPadding(10, 10, 10, 10);

                barcodeButton.Gravity = GravityFlags.Center;

                this.AddView(buttonPanel);

                barcodeButton.Click += OnBarcodeButtonClick;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fires for every change, including the rewrites done in OnEditAfterTextChanged,
        /// ApplyScanResult and the EditValue setter.
        /// </summary>
        void OnEditTextChanged(object sender, TextChangedEventArgs e)
        {
            if (EditValueChanging != null)
            {
                EditValueChanging(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each call builds a new button with its own icon and handler and appends it after the
        /// buttons already in the panel, so it follows the search and camera buttons.
        /// </summary>
        public void AddButton(ShowButton showButton)
        {
            bool isList = showButton == ShowButton.List;

            bool isKeyboard = showButton == ShowButton.Keyboard;
            if (isList)
            {
                listButton = new SmartButton(hostContext)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(80, 80),
                    Gravity = GravityFlags.Center
                };
                listButton.SetBackgroundResource(ResourcesUtils.GetIdentifier(hostContext, "ic_lookup", "drawable"));
                listButton.SetPadding(10, 10, 10, 10);
                buttonPanel.RemoveView(listButton);
                buttonPanel.AddView(listButton);
                listButton.Click += OnListButtonClick;

            }
            if (isKeyboard)
            {
                keyboardButton = new SmartButton(hostContext)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(80, 80),
                    Gravity = GravityFlags.Center
                }; keyboardButton.SetBackgroundResource(ResourcesUtils.GetIdentifier(hostContext, "ic_keyboard", "drawable"));
                keyboardButton.SetPadding(10, 10, 10, 10);
                buttonPanel.RemoveView(keyboardButton);
                buttonPanel.AddView(keyboardButton);
                keyboardButton.Click += OnKeyboardButtonClick;
            }

        }
        /// <summary>
        /// In auto-search mode every edit is reported at once. Otherwise the text is normalized and
        /// reported only once a newline has arrived.
        /// </summary>
        void OnEditAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            if (AllowAutoSearch)
            {
                if (EditValueChanged != null)
                {
                    EditValueChanged(this, new EventArgs());

                }
                return;
            }
            // Without a newline the edit is neither cleaned nor reported.
            if (!editText.Text.Contains("\n"))
                return;
            // Newlines become spaces and the ends are trimmed, so "AB12\n" becomes "AB12 " and
            // then "AB12". After that, any backslashes are stripped out.
            string ee = editText.Text.ToString().Replace("\n", " ").Trim();
            ee = ee.Replace("\n", string.Empty);
            ee = ee.Replace(@"\", string.Empty);
            // Assigning Text re-enters this handler. The rewritten text has no newline, so that
            // second pass returns at the check above instead of looping.
            editText.Text = string.Format("{0}", ee);
            // The assignment resets the caret, so it is moved back to the end of the new text.
            editText.SetSelection(((Android.Widget.TextView)editText).Text.Length);
            if (EditValueChanged != null)
            {
                EditValueChanged(this, new EventArgs());
            }

        }
        /// <summary>
        /// The camera button click goes through here, and any exception it raises is swallowed.
        /// </summary>
        private void OnBarcodeButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (IsHideCameraButton)
                {
                    UserInterfaceUtils.ShowNotificationWarning(hostContext, "Засварын горимд камер ажлуулах боломжгүй.", "Анхааруулга");
                    return;
                }
                StartScan();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Because this method is async void, a caller cannot observe its exceptions. Scanner and
        /// overlay failures are therefore caught here and shown as an error dialog.
        /// </summary>
        private async void StartScan()
        {
            try
            {
                //Сканнер нээх
                scanner = new MobileBarcodeScanner(hostContext)
                {
                };
                scanner.UseCustomOverlay = true;
                // The overlay is inflated fresh for each scan, and its close button is wired to
                // cancel this scanner.
                View overlay = LayoutInflater.FromContext(hostContext).Inflate(Resource.Layout.ui_custom_camera, null);
                var btnClose = overlay.FindViewById<SmartButton>(Resource.Id.btnClose);
                btnClose.SetBackgroundTint("blue");
                scanner.CustomOverlay = overlay;
                btnClose.Click += this.OnCloseButtonClick;

                // The scan uses the back camera with fixed rotation and accepts one-dimensional
                // formats plus QR codes. TryHarder is set to true.
                MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions()
                {

                    TryHarder = true,
                    AutoRotate = false,
                    UseFrontCameraIfAvailable = false,
                    PossibleFormats = new System.Collections.Generic.List<ZXing.BarcodeFormat>() {
                    ZXing.BarcodeFormat.All_1D,
                     ZXing.BarcodeFormat.QR_CODE,
                    }
                };

                // Control returns to the caller while the camera is open. The result is applied
                // after the scan completes.
                var result = await scanner.Scan(options);
               
                ApplyScanResult(result);
            }
            catch (Exception ex)
            {

                UserInterfaceUtils.ShowError(hostContext, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            if (scanner != null)
            {
                scanner.Cancel();
            }
        }

        void ApplyScanResult(ZXing.Result result)
        {
            try
            {
                // A null result or a result with empty text leaves the field and the events
                // untouched.
                if (result == null || string.IsNullOrEmpty(result.Text))
                    return;
                string n = result.ToString() ?? "";
                if (string.IsNullOrEmpty(n))
                {
                    UserInterfaceUtils.ShowWarning(hostContext, "Уучлаарай баар код оруулах талбар хоосон байна...", "Анхааруулга");
                }
                else if (n.Length > 25)
                {
                    UserInterfaceUtils.ShowWarning(hostContext, "Уучлаарай баар код хэтэрхий урт байна...", "Анхааруулга");
                }
                // The string is written into the field and EditValueChanged is raised regardless
                // of which warning branch ran above.
                editText.Text = string.Format("{0}", n);
                if (EditValueChanged != null)
                    EditValueChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {

                UserInterfaceUtils.ShowError(hostContext, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Reads and writes the underlying TextView text directly. Setting it fires the text-change
        /// handlers like any other edit.
        /// </summary>
        public String EditValue
        {
            get
            {
                String text = ((Android.Widget.TextView)editText).Text;
                return text;
            }
            set
            {
                ((Android.Widget.TextView)editText).Text = value;
                // Places the caret after the last character of the assigned value.
                editText.SetSelection(((Android.Widget.TextView)editText).Text.Length);
            }
        }
        /// <summary>
        /// Empty text gets a warning. Any other text raises the same EditValueChanged event used
        /// for typing and scanning, so handlers cannot tell the three sources apart.
        /// </summary>
        void OnSearchButtonClick(object sender, EventArgs e)
        {
            try
            {
                bool isEmpty = String.IsNullOrEmpty(EditValue);
                if (isEmpty)
                {
                    UserInterfaceUtils.ShowNotificationWarning(hostContext, "Хайх утгаа оруулна уу.", "Анхааруулга");
                }
                else
                {
                    bool hasHandler = EditValueChanged != null;
                    if (hasHandler)
                        EditValueChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {

                UserInterfaceUtils.ShowError(hostContext, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }
        /// <summary>
        /// Only forwards the click to ShowKeyboardEvent, and any exception from the handler is
        /// shown in an error dialog.
        /// </summary>
        void OnKeyboardButtonClick(object sender, EventArgs e)
        {
            try
            {
                bool hasHandler = ShowKeyboardEvent != null;
                if (hasHandler)
                    ShowKeyboardEvent(this, new EventArgs());
            }
            catch (Exception ex)
            {

                UserInterfaceUtils.ShowError(hostContext, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }
        /// <summary>
        /// Only forwards the click to ShowListEvent, with the same error dialog on failure.
        /// </summary>
        void OnListButtonClick(object sender, EventArgs e)
        {
            try
            {
                bool hasHandler = ShowListEvent != null;
                if (hasHandler)
                    ShowListEvent(this, new EventArgs());
            }
            catch (Exception ex)
            {

                UserInterfaceUtils.ShowError(hostContext, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }
    }
}
