/*
 * Shows employees whose birthday or hire anniversary falls in a chosen period as two auto-playing
 * rotators, one slide per employee. The filterType field holds the selected period; InitControls
 * wires the three period tiles so that each click updates it and calls LoadData, which asks
 * HREmployeeMobileBusinessLogic for anniversaries under that filter. LoadData replaces birthList
 * and hireList and rebuilds each rotator's slides from them in list order, or shows the matching
 * empty-state text when a list has no entries. Tapping a slide reads the rotator's selected index
 * back into the same list to find the employee and, if that employee has a messenger id, opens a
 * view intent for it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using FFImageLoading;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;
using Com.Syncfusion.Rotator;
using Android.Graphics;
using Android.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Өнөөдөр", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AnniversaryActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Sent unchanged to GetEmployeeAnniversaries on every load; starts as the today filter, so
        /// the first load matches the activity's initial title, and only the three tile click
        /// handlers change it afterwards.
        /// </summary>
        private string filterType = "filterToday";
        /// <summary>
        /// Reassigned on every LoadData and indexed by HireRotator_ItemTapped, so its order has to
        /// stay the same as the slide order in hireRotator.
        /// </summary>
        private List<Employees> hireList;
        /// <summary>
        /// Same contract as hireList, but for birthRotator and BirthRotator_ItemTapped.
        /// </summary>
        private List<Employees> birthList;

        private LinearLayout llToday;
        private LinearLayout llThisWeek;
        private LinearLayout llThisMonth;
        private SfRotator birthRotator;
        private SfRotator hireRotator;
        private SmartTextView txtNullBirthday;
        private SmartTextView txtNullHiredDay;

        public AnniversaryActivity ()
        {
            LayoutName = "anniversary";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                llToday = FindViewById<LinearLayout>("llToday");
                llThisWeek = FindViewById<LinearLayout>("llThisWeek");
                llThisMonth = FindViewById<LinearLayout>("llThisMonth");
                birthRotator = FindViewById<SfRotator>("birthRotator");
                hireRotator = FindViewById<SfRotator>("hireRotator");
                txtNullBirthday = FindViewById<SmartTextView>("txtNullBirthday");
                txtNullHiredDay = FindViewById<SmartTextView>("txtNullHiredDay");
                // Each of the three tile handlers follows one pattern: store the filter, give the
                // clicked tile the rounded_corners background and the other two the gray one,
                // change the title, then reload both rotators for the new period.
                llToday.Click += (a, b) =>
                {
                    filterType = "filterToday";
                    llToday.SetBackgroundResource(Resource.Drawable.rounded_corners);
                    llThisWeek.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    llThisMonth.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    this.Title = "Өнөөдөр";
                    LoadData();
                };

                llThisWeek.Click += (a, b) =>
                {
                    filterType = "filterWeek";
                    llThisWeek.SetBackgroundResource(Resource.Drawable.rounded_corners);
                    llThisMonth.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    llToday.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    this.Title = "Энэ 7 хоног";
                    LoadData();
                };

                llThisMonth.Click += (a, b) =>
                {
                    filterType = "filterMonth";
                    llThisMonth.SetBackgroundResource(Resource.Drawable.rounded_corners);
                    llThisWeek.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    llToday.SetBackgroundResource(Resource.Drawable.rounded_corners_gray);
                    this.Title = "Энэ сар";
                    LoadData();
                };

                // Both rotators get the same behaviour: they advance on their own every 4000 ms,
                // wrap from the last slide back to the first, and also respond to swipes.
                birthRotator.EnableAutoPlay = true;
                hireRotator.EnableAutoPlay = true;
                birthRotator.NavigationDirection = NavigationDirection.Horizontal;
                hireRotator.NavigationDirection = NavigationDirection.Horizontal;
                birthRotator.EnableLooping = true;
                birthRotator.NavigationDelay = 4000;
                hireRotator.EnableLooping = true;
                hireRotator.NavigationDelay = 4000;
                birthRotator.EnableSwiping = true;
                hireRotator.EnableSwiping = true;
                // The tap handlers depend on the rotator's SelectedIndex, so they must only be
                // attached to rotators whose DataSource is built from hireList or birthList in the
                // same order.
                hireRotator.ItemTapped += HireRotator_ItemTapped;
                birthRotator.ItemTapped += BirthRotator_ItemTapped;

                Window.SetSoftInputMode(SoftInput.StateHidden);
                // First load uses the initial filter; this runs only after every control lookup
                // and handler above is in place, because LoadData writes to those fields.
                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The base class is disposed first, and then the two rotators found in InitControls are
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            birthRotator.Dispose();
            hireRotator.Dispose();
        }

        /// <summary>
        /// Runs again on every tile click, so it rebuilds everything from scratch: fresh lists,
        /// fresh slide collections, and new DataSource assignments that take the place of the
        /// previous slides.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                // The loading indicator appears before the network await; the finally block closes
                // it on success, on an exception, or on any path out of the try.
                UserInterfaceUtils.ShowLoading(this);
                birthList = new List<Employees>();
                hireList = new List<Employees>();
                List<SfRotatorItem> birthItems = new List<SfRotatorItem>();
                List<SfRotatorItem> hireItems = new List<SfRotatorItem>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    Dictionary<string, object> data = await businessLogic.GetEmployeeAnniversaries(filterType);
                    // The null-conditional call followed by concatenation always passes a string
                    // to the deserializer even when the dictionary entry is null; the
                    // null-or-empty check further down handles a list that comes back with no
                    // usable items.
                    birthList = JsonConvert.DeserializeObject<List<SolmeVik.HREmployeeMobile.Entity.Employees>>(data["BirthEmployee"]?.ToString() + string.Empty);
                    hireList = JsonConvert.DeserializeObject<List<SolmeVik.HREmployeeMobile.Entity.Employees>>(data["HireEmployee"]?.ToString() + string.Empty);
                }

                // With no birthday employees, the rotator becomes Invisible, which keeps its
                // layout space, and the empty-state text is shown in its place; the rotator's
                // previous DataSource is not cleared here.
                if (birthList == null || birthList.Count < 1)
                {
                    txtNullBirthday.Visibility = ViewStates.Visible;
                    birthRotator.Visibility = ViewStates.Invisible;
                }
                else
                {
                    birthRotator.Visibility = ViewStates.Visible;
                    txtNullBirthday.Visibility = ViewStates.Invisible;

                    foreach (var item in birthList)
                    {
                        // One slide per employee, built in list order, so slide N corresponds to
                        // birthList[N]; the tap handler relies on this.
                        SfRotatorItem rotaryItem = new SfRotatorItem(this);
                        LinearLayout linearLayout = new LinearLayout(this);
                        linearLayout.Orientation = Orientation.Vertical;
                        ImageView imageView = new ImageView(this);
                        // A relative image path is served from the current connection's
                        // application server host and port, and FFImageLoading fetches it
                        // asynchronously into the view; with no path, the bundled user icon is
                        // used instead.
                        if (item.ImageUrl != null)
                        {
                            string imageUrl = $"http://{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationServer}:{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
                            ImageService.Instance.LoadUrl(imageUrl).Into(imageView);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Mipmap.ic_smart_user);
                        }
                        SmartTextView birtDay = new SmartTextView(this);
                        // Only month and day are shown; for example, a BirthDate of 5 March of any
                        // year appears as "03/05".
                        birtDay.Text = item.BirthDate.ToString("MM/dd");
                        birtDay.TextAlignment = TextAlignment.Center;
                        SmartTextView lastName = new SmartTextView(this);
                        lastName.Text = item.LastName;
                        lastName.SetTextColor(Color.Black);
                        lastName.SetTypeface(lastName.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        lastName.TextAlignment = TextAlignment.Center;
                        SmartTextView employeename = new SmartTextView(this);
                        employeename.Text = item.EmployeeName;
                        employeename.SetTypeface(employeename.Typeface, TypefaceStyle.Bold);
                        employeename.TextAlignment = TextAlignment.Center;
                        employeename.SetTextColor(Color.Black);
                        SmartTextView position = new SmartTextView(this);
                        position.Text = item.PositionName;
                        position.TextAlignment = TextAlignment.Center;
                        // The order of AddView calls sets the vertical top-to-bottom order of the
                        // slide: photo, date, last name, employee name, position.
                        linearLayout.AddView(imageView);
                        linearLayout.AddView(birtDay);
                        linearLayout.AddView(lastName);
                        linearLayout.AddView(employeename);
                        linearLayout.AddView(position);
                        rotaryItem.Content = linearLayout;
                        birthItems.Add(rotaryItem);
                    }
                    // The whole slide list is handed to the rotator in a single assignment once
                    // all employees are built.
                    birthRotator.DataSource = birthItems;
                }
                // Same flow as the birthday branch, but for hireList and hireRotator.
                if (hireList == null || hireList.Count < 1)
                {
                    txtNullHiredDay.Visibility = ViewStates.Visible;
                    hireRotator.Visibility = ViewStates.Invisible;
                }
                else
                {
                    hireRotator.Visibility = ViewStates.Visible;
                    txtNullHiredDay.Visibility = ViewStates.Invisible;
                    
                    foreach (var item in hireList)
                    {
                        SfRotatorItem rotaryItem = new SfRotatorItem(this);
                        LinearLayout linearLayout = new LinearLayout(this);
                        linearLayout.Orientation = Orientation.Vertical;
                        ImageView imageView = new ImageView(this);
                        if (item.ImageUrl != null)
                        {
                            string imageUrl = $"http://{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationServer}:{SolmeVik.FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
                            ImageService.Instance.LoadUrl(imageUrl).Into(imageView);
                        }
                        else
                        {
                            imageView.SetImageResource(Resource.Mipmap.ic_smart_user);
                        }
                        SmartTextView hireDate = new SmartTextView(this);
                        // Unlike the birthday slide, the hire date is shown exactly as the
                        // server-supplied HireDateString, with no client-side formatting.
                        hireDate.Text = item.HireDateString;
                        hireDate.TextAlignment = TextAlignment.Center;
                        SmartTextView lastName = new SmartTextView(this);
                        lastName.SetTextColor(Color.Black);
                        lastName.Text = item.LastName;
                        lastName.SetTypeface(lastName.Typeface, Android.Graphics.TypefaceStyle.Bold);
                        lastName.TextAlignment = TextAlignment.Center;
                        SmartTextView employeename = new SmartTextView(this);
                        employeename.Text = item.EmployeeName;
                        employeename.SetTypeface(employeename.Typeface, TypefaceStyle.Bold);
                        employeename.SetTextColor(Color.Black);
                        employeename.TextAlignment = TextAlignment.Center;
                        SmartTextView position = new SmartTextView(this);
                        position.Text = item.PositionName;
                        position.TextAlignment = TextAlignment.Center;
                        linearLayout.AddView(imageView);
                        linearLayout.AddView(hireDate);
                        linearLayout.AddView(lastName);
                        linearLayout.AddView(employeename);
                        linearLayout.AddView(position);
                        rotaryItem.Content = linearLayout;
                        hireItems.Add(rotaryItem);
                    }
                    // Replaces any slides left from the previous filter with the ones built for
                    // this load.
                    hireRotator.DataSource = hireItems;
                }
            }
            catch (Exception ex)
            {
                // Any failure while fetching or building, such as a missing dictionary key or
                // invalid JSON, is caught here and reported with a load-failure message, so the
                // async void method never lets the exception escape.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void BirthRotator_ItemTapped(object sender, EventArgs e)
        {
            // SelectedIndex is the position of the tapped slide, which matches the index into
            // birthList because the slides were built from it in order.
            int index = Convert.ToInt32((sender as SfRotator).SelectedIndex);
            Employees employeeBirth = birthList[index];
            // Employees without a messenger id are ignored, so tapping their slide does nothing.
            if (!string.IsNullOrEmpty(employeeBirth.MessengerId))
            {
                Intent intent = new Intent(Intent.ActionView);
                // The messenger id is appended to a fixed web prefix, and ActionView lets the
                // system choose which app handles the resulting URI.
                intent.SetData(Android.Net.Uri.Parse("https://m.me/" + string.Format("{0}", employeeBirth.MessengerId)));
                StartActivity(intent);
            }
        }

        private void HireRotator_ItemTapped(object sender, EventArgs e)
        {
            // Same index-to-list mapping as the birthday handler, applied to hireRotator and
            // hireList.
            int index = Convert.ToInt32((sender as SfRotator).SelectedIndex);
            Employees employeeHire = hireList[index];
            if (!string.IsNullOrEmpty(employeeHire.MessengerId))
            {
                Intent intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://m.me/" + string.Format("{0}", employeeHire.MessengerId)));
                StartActivity(intent);
            }
        }
    }
}
