/*
 * Reads NFC tags while this screen is in front and shows the result in one text view. InitControls
 * binds the view and gets the device's default NFC adapter. OnResume routes tag intents to this
 * same running activity. OnNewIntent then shows the tag ID as hex and, when an NDEF message is
 * present, replaces it with text decoded from the first record of the first message. A device
 * without NFC gets a warning and no dispatch is set up.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.Views;
using Android.Widget;
using System;
using System.Text;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(
     Label = "NFC уншигч",
     ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class NFCReaderActivity : BaseAppCompatActivity
    {
        SmartTextView txtResult;

        /// <summary>
        /// Null when the device has no NFC hardware, which OnResume checks before enabling
        /// dispatch.
        /// </summary>
        NfcAdapter nfcAdapter;

        public NFCReaderActivity()
        {
            LayoutName = "nfc_reader";
        }

        public override void InitControls()
        {
            base.InitControls();

            txtResult = ResourcesUtils.FindViewById<SmartTextView>(this, "txtResult");
            nfcAdapter = NfcAdapter.GetDefaultAdapter(this);
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (nfcAdapter == null)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "NFC UNAVIABLE", "Анхааруулга");
                return;
            }

            IntentFilter filter = new IntentFilter(NfcAdapter.ActionNdefDiscovered);
            IntentFilter[] filters = { filter };

            // SingleTop makes a scan reach this running instance through OnNewIntent instead of
            // starting a new copy of the activity.
            Intent intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);
            PendingIntent pending = PendingIntent.GetActivity(this, 0, intent, 0);
            // Null filters and tech lists ask Android to deliver every discovered tag to this
            // activity while it is in the foreground.
            nfcAdapter.EnableForegroundDispatch(this, pending, null, null);

            UserInterfaceUtils.ShowNotificationWarning(this, "FOREGRAUND DISPATCH", "Анхааруулга");
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);


            UserInterfaceUtils.ShowNotificationWarning(this, "NEW INTENT", "Анхааруулга");
            if (intent.Extras.IsEmpty)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "empty", "Анхааруулга");
            }
            else
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Not empty", "Анхааруулга");
            }

            if (intent.Action != NfcAdapter.ActionTagDiscovered &&
                intent.Action != NfcAdapter.ActionNdefDiscovered &&
                intent.Action != NfcAdapter.ActionAdapterStateChanged &&
                intent.Action != NfcAdapter.ActionTransactionDetected &&
                intent.Action != NfcAdapter.ExtraNdefMessages &&
                intent.Action != NfcAdapter.ExtraNdefMessages)
            {
                return;
            }
            UserInterfaceUtils.ShowNotificationWarning(this, "DISCOVERD", "Анхааруулга");

            Tag tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Tag;
            if (tag == null)
            {
                return;
            }
            byte[] id = tag.GetId();
            // Hex pairs joined by hyphens, e.g. ID bytes 04 A2 1F give "04-A2-1F".
            string result = BitConverter.ToString(id);

            txtResult.Text = result;

            UserInterfaceUtils.ShowNotificationWarning(this, "TAG", "Анхааруулга");
            var rawmessages = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
            if (rawmessages == null)
            {
                return;
            }
            // Only the first message and its first record are read; any further messages or
            // records are ignored.
            NdefMessage mes = (NdefMessage)rawmessages[0];
            UserInterfaceUtils.ShowNotificationWarning(this, "MESSAGE", "Анхааруулга");
            NdefRecord record = mes.GetRecords()[0];
            if (record != null && record.Tnf == NdefRecord.TnfWellKnown)
            {
                byte[] payload = record.GetPayload();
                // The first payload byte is read as a text-record status byte: its low six bits
                // give the language-code length and bit 7 picks UTF-16 over UTF-8. E.g. status
                // 0x02, then "en", then "Hello" is 8 bytes: langLength is 2, the text starts at
                // offset 3 and its length is 8 - 1 - 2 = 5.
                int langLength = payload[0] & 0x3F;
                Encoding textEncoding = (payload[0] & 0x80) == 0 ? Encoding.UTF8 : Encoding.BigEndianUnicode;
                string text = textEncoding.GetString(payload, 1 + langLength, payload.Length - 1 - langLength);
                txtResult.Text = text;
            }
        }

        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
