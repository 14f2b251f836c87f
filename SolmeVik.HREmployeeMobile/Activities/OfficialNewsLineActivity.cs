/*
 * Shows the detail of a single official news item: its date, caption and notes, followed by a
 * swipeable carousel of its pictures. The document id is read from the launching intent in
 * InitControls, and LoadData uses it to request the header and picture lines from
 * HREmployeeMobileBusinessLogic. LoadData runs both at the end of InitControls and in OnResume,
 * and each run rebuilds the text and the carousel items from the freshly fetched data.
 */
using Android.App;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Com.Syncfusion.Carousel;
using System;
using System.Collections.Generic;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Мэдээний дэлгэрэнгүй", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OfficialNewsLineActivity : BaseAppCompatActivity
    {
        private OfficialNewsHeader newsHeader;
        private List<OfficialNewsPictureLine> newsPictureLines;
        /// <summary>
        /// Set only from the intent in InitControls; any value below 1 makes LoadData return
        /// without contacting the server.
        /// </summary>
        private long documentPkId;

        private SmartTextView txtDocumentDate;
        private SmartTextView txtNotes;
        private SmartTextView txtCaption;
        private SfCarousel carouselNews;

        public OfficialNewsLineActivity ()
        {
            LayoutName = "officialnews_line";
        }

        public override void InitControls()
        {
            base.InitControls();

            txtDocumentDate = FindViewById<SmartTextView>("txtDocumentDate");
            txtNotes = FindViewById<SmartTextView>("txtNotes");
            txtCaption = FindViewById<SmartTextView>("txtCaption");
            carouselNews = FindViewById<SfCarousel>("carouselNews");
            Window.SetSoftInputMode(SoftInput.StateHidden);
            // The DocumentPkId extra is read before the first LoadData, because LoadData decides
            // whether to fetch anything based on it.
            documentPkId = Intent.GetObject<long>("DocumentPkId");
            LoadData();
        }

        /// <summary>
        /// Runs LoadData every time the activity resumes, so the content is fetched again after
        /// returning from another screen.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // The early return still passes through the finally block, so the loading
                // indicator is closed even though nothing is fetched.
                if (documentPkId < 1)
                {
                    return;
                }
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    Dictionary<string, object> data = await businessLogic.GetOfficialNews(documentPkId);
                    // The header and the picture list come from the same response dictionary, each
                    // stored as JSON text under its own key; a missing key throws and is handled
                    // by the catch block below.
                    newsHeader = JsonConvert.DeserializeObject<OfficialNewsHeader>(data["OfficialNewsHeader"]?.ToString() + string.Empty);
                    newsPictureLines = JsonConvert.DeserializeObject<List<OfficialNewsPictureLine>>(data["OfficialNewsPictureLine"]?.ToString() + string.Empty);
                }
                // CreatedDate is nullable, and .Value throws when it has no value, which sends the
                // method to the load-failure message instead of showing partial content.
                txtDocumentDate.Text = HRMobileUtils.DateToString(newsHeader.CreatedDate.Value);
                txtCaption.Text = newsHeader.Caption;
                // The two leading tab characters indent the first line of the notes text.
                txtNotes.Text = $"\t\t{newsHeader.Notes}";
                Title = newsHeader.Caption;

                DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
                // Each carousel item is as wide as the screen in pixels; the image views below
                // take their size from this width and the carousel's item height.
                carouselNews.ItemWidth = displayMetrics.WidthPixels;
                carouselNews.ScaleOffset = 0.7f;
                List<SfCarouselItem> carouselItemSource = new List<SfCarouselItem>();
                // Builds one carousel item per picture line, in list order, each one an ImageView
                // wrapped in a FrameLayout.
                foreach (var item in newsPictureLines)
                {
                    FrameLayout frameLayout = new FrameLayout(this);
                    SfCarouselItem carouselItem = new SfCarouselItem(this);
                    ImageView imageView = new ImageView(this);
                    imageView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(carouselNews.ItemWidth, carouselNews.ItemHeight);

                    // A relative picture path is loaded from the current connection's application
                    // server host and port; with no path, a bundled placeholder image is used
                    // instead.
                    if (item.PictureURL != null)
                    {
                        string imageUrl = $"http://{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationServer}:{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.PictureURL}";
                        ImageService.Instance.LoadUrl(imageUrl).Into(imageView);
                        
                    }
                    else
                    {
                        imageView.SetImageResource(Resource.Mipmap.ic_smart_delivery);
                    }
                    // FitCenter scales the picture to fit inside the item while keeping its aspect
                    // ratio, so tall or wide pictures are letterboxed instead of cropped.
                    imageView.SetScaleType(ImageView.ScaleType.FitCenter);
                    frameLayout.AddView(imageView);
                    carouselItem.ContentView = frameLayout;
                    carouselItemSource.Add(carouselItem);
                }
                // Assigning a new list replaces the items from the previous load, so repeated
                // loads from OnResume do not stack duplicate pictures.
                carouselNews.DataSource = carouselItemSource;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Runs on every exit path, including the early return for an invalid id and the
                // error path, so the indicator opened at the start is always closed.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
