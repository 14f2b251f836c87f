/*
 * Displays one push notification's contents, with all setup done in InitControls. Title, body,
 * link and batch data come from the launching intent's extras. An optional image is downloaded on
 * a background task and posted back to the UI thread. The link row becomes either an in-app screen
 * link or a web hyperlink. A non-empty batch id triggers a status update that is started but not
 * awaited. Errors while reading extras are shown to the user, while the image download, screen
 * navigation and status update each swallow their own exceptions.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.Text;
using Android.Support.V7.App;
using Android.Widget;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.Controls;
using Android.Content.PM;
using Android.Views;
using Android.Graphics;
using Android.OS;
using SolmeVik.Droid.Core;
using System.Net.Http;
using System.Net;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Сонордуулга")]
    public class PushNotificationActivity : BaseAppCompatActivity
    {
        SmartTextView txtTitle, txtBody, txtLink;
        SolmeVik.Droid.Controls.Inherited.SmartImageView imgNotification;
        public PushNotificationActivity()
        {
            LayoutName = "ui_notification";
        }

        public override void InitControls()
        {
            base.InitControls();
            txtTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtTitle");
            txtBody = ResourcesUtils.FindViewById<SmartTextView>(this, "txtBody");
            txtLink = ResourcesUtils.FindViewById<SmartTextView>(this, "txtLink");
            imgNotification = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.Inherited.SmartImageView>(this, "imgNotification");


            try
            {
                txtTitle.Text = this.Intent.GetObject<string>("Title");
                txtBody.Text = this.Intent.GetObject<string>("Body");
                var activityLink = this.Intent.GetObject<string>("ActivityLink");
                var linkText = this.Intent.GetObject<string>("Link");
                var batchId = this.Intent.GetObject<string>("BatchId");
                // A missing or empty ImageUrl extra hides the image view instead of leaving an
                // empty placeholder.
                var isImageUrl = !string.IsNullOrEmpty(this.Intent.GetObject<string>("ImageUrl"));
                if (isImageUrl)
                {
                    var imageUrl = this.Intent.GetObject<string>("ImageUrl");
                    // GetBitmapByUrl blocks on the network, so it runs off the UI thread, and only
                    // the view update is marshalled back. A failed download leaves the image view
                    // visible but empty.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            Bitmap bitmap = GetBitmapByUrl(imageUrl);
                            RunOnUiThread(() => imgNotification.SetImageBitmap(bitmap));
                        }
                        catch
                        {
                        }
                    });
                }
                else
                {
                    imgNotification.Visibility = ViewStates.Gone;
                }

                bool isLink = !string.IsNullOrEmpty(linkText);
                var isActivityLink = !string.IsNullOrEmpty(activityLink);
                // An activity link takes precedence when both extras are set. With neither,
                // txtLink keeps whatever visibility the layout gives it.
                if (isActivityLink)
                {
                    txtLink.Visibility = ViewStates.Visible;
                    txtLink.Text = "Хуудас руу очих\u00A0";
                    txtLink.PaintFlags = PaintFlags.UnderlineText;
                    txtLink.Click += (sender, e) => OpenActivityLink(activityLink);
                }
                else if (isLink)
                {
                    txtLink.Visibility = ViewStates.Visible;

                    // API level 24 is Android N, where HtmlCompat with legacy mode is used. Older
                    // versions fall back to the single-argument Html.FromHtml.
                    if ((int)Build.VERSION.SdkInt >= 24)//Higher than android n
                    {
                        txtLink.TextFormatted = HtmlCompat.FromHtml($"<a href=\"{linkText}\">Веб хуудасруу зорчих&nbsp</a>", HtmlCompat.FromHtmlModeLegacy);
                    }
                    else
                    {
                        txtLink.TextFormatted = Android.Text.Html.FromHtml($"<a href=\"{linkText}\">Веб хуудасруу зорчих&nbsp</a>");

                    }

                    // Without LinkMovementMethod the anchor span would render but would not
                    // respond to taps.
                    txtLink.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
                }
                if (!string.IsNullOrEmpty(batchId))
                {
                    // The call is not awaited, so the screen does not wait for the server. Its
                    // async void body catches its own exceptions.
                    ChangeUserNotificationStatus(batchId);
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void OpenActivityLink(string activityLink)
        {
            try
            {
                // The link must contain at least one semicolon. For "A;B", "A" and "B" go to
                // ReflectionUtils.GetType. A value with no semicolon throws on parts[1], and the
                // swallowed exception means nothing opens.
                var parts = activityLink.Split(';');
                var activityType = ReflectionUtils.GetType(parts[0], parts[1]);
                StartActivity(new Intent(this, activityType));
            }
            catch
            {
            }
        }

        async void ChangeUserNotificationStatus(string batchId)
        {
            try
            {
                // The logic object is disposed only after the awaited status call completes.
                using (AuthenticationLogic al = new AuthenticationLogic())
                {
                    await al.ChangeUserNotificationStatus(batchId);
                }
            }
            catch
            {
            }
        }
        private Bitmap GetBitmapByUrl(string url)
        {
            Bitmap dummy = null;
            using (WebClient webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                bool hasByte = imageBytes != null && imageBytes.Length > 0;
                // The loop breaks after one pass, so it acts as an if. Null or zero-length data
                // returns null, as does data that BitmapFactory cannot decode.
                while (hasByte)
                {
                    dummy = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    break;
                }
            }
            return dummy;
        }
    }
}
