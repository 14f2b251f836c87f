/*
 * Shows a GPS time-attendance screen where the employee records arrival or departure only when
 * standing within a configured radius of an assigned site. Once the map is ready, the screen
 * checks GPS and location permission, then loads the employee's timetable sites. If there are
 * several sites, it picks the one nearest to the current position, fills the labels and puts a
 * marker on that site. A one-second timer advances a clock seeded from the server date. The arrive
 * and leave buttons call Save, which checks the position against the site and then reloads the
 * data so the last registration time refreshes.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Цаг бүртгэл /GPS/", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TimeAttendanceActivity : BaseAppCompatActivity, IOnMapReadyCallback
    {
        SmartTextView txtDate;
        SmartTextView txtWorkTime;
        SmartTextView txtCurrentTime;
        SmartTextView txtCurrentSecond;
        SmartTextView txtLocation;
        SmartTextView txtWarning;
        SmartTextView txtLastRegister;

        LinearLayout llContent;
        CardView btnArrive;
        CardView btnLeave;

        GoogleMap googleMap;
        SupportMapFragment mapFragment;
        Timer timer;

        /// <summary>
        /// Server time from the selected timetable entry; the timer adds one second to it on each
        /// tick, so the clock shown follows the server rather than the device.
        /// </summary>
        DateTime currentDate;

        ImageView locationButton;

        /// <summary>
        /// The order matters: the permission result handler checks grantResults at index 0 (coarse)
        /// and index 1 (fine) for this array.
        /// </summary>
        readonly string[] PermissionsGroupLocation =
           {
                    Android.Manifest.Permission.AccessCoarseLocation,
                    Android.Manifest.Permission.AccessFineLocation
                };

        /// <summary>
        /// The site chosen by LoadData, read later by DrawLocation and Save; it is not cleared
        /// between reloads, so a reload that cannot choose a site keeps the earlier one.
        /// </summary>
        EmployeeTimeTableModel employeeTimeModel;

        public TimeAttendanceActivity()
            : base()
        {
            this.LayoutName = "time_register";
        }

        public override void InitControls()
        {
            base.InitControls();

            this.txtDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDate");
            this.txtWorkTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkTime");
            this.txtCurrentTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCurrentTime");
            this.txtCurrentSecond = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCurrentSecond");
            this.txtLocation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtLocation");
            this.txtWarning = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWarning");
            this.txtLastRegister = ResourcesUtils.FindViewById<SmartTextView>(this, "txtLastRegister");

            this.btnArrive = ResourcesUtils.FindViewById<CardView>(this, "btnArrive");
            this.btnLeave = ResourcesUtils.FindViewById<CardView>(this, "btnLeave");
            this.llContent = ResourcesUtils.FindViewById<LinearLayout>(this, "llContent");

            // The map fragment is created in code and OnMapReady arrives asynchronously, so
            // anything needing the map (location checks, LoadData) starts from there rather than
            // from here.
            if (googleMap == null)
            {
                mapFragment = SupportMapFragment.NewInstance();
                SupportFragmentManager.BeginTransaction().Add(Resource.Id.map, mapFragment).Commit();
                mapFragment.GetMapAsync(this);
            }

            // System.Timers.Timer raises Elapsed on a pool thread, which is why Timer_Elapsed
            // posts its view updates to the UI thread.
            timer = new System.Timers.Timer();
            timer.AutoReset = true;
            timer.Interval = 1000;
            timer.Enabled = true;
            timer.Elapsed += Timer_Elapsed;
            timer.Start();

            // Mode 0 means arrival and 1 means departure; Save passes the value to the server and
            // picks the wording of the success message from it.
            btnArrive.Click += (a, b) => { Save(0); };
            btnLeave.Click += (a, b) => { Save(1); };
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Re-running OnMapReady after returning from the settings screens re-checks GPS and
            // permission and reloads data if both are now available.
            if (googleMap != null)
            {
                OnMapReady(googleMap);
            }
        }

        protected override void OnDestroy()
        {
            // The handler is removed before stopping so that no later tick posts updates to views
            // of a destroyed activity.
            if (timer != null)
            {
                timer.Elapsed -= Timer_Elapsed;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

            base.OnDestroy();
        }

        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<EmployeeTimeTableModel> lstTimeTableModel = new List<EmployeeTimeTableModel>();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Fetches the employee's timetable entries, one per site the employee may
                    // register at.
                    lstTimeTableModel = await businessLogic.GetEmployeeTimeTable();

                    if (lstTimeTableModel != null && lstTimeTableModel.Count > 0)
                    {
                        // With a single site no position is needed; with several, the current map
                        // location picks the nearest, e.g. distances 0.3 and 2.1 select the first
                        // entry.
                        if (lstTimeTableModel.Count == 1)
                        {
                            employeeTimeModel = lstTimeTableModel.FirstOrDefault();
                        }
                        else
                        {
                            // If the map has no position yet, no selection is made here and
                            // employeeTimeModel keeps whatever it held before.
                            if (googleMap.MyLocation != null)
                            {
                                foreach (EmployeeTimeTableModel item in lstTimeTableModel)
                                {
                                    item.DiffLocation = HRMobileUtils.Distance(googleMap.MyLocation.Latitude, googleMap.MyLocation.Longitude,
                                                                                    Convert.ToDouble(item.Latitude), Convert.ToDouble(item.Longtitude));
                                }

                                employeeTimeModel = lstTimeTableModel.OrderBy(a => a.DiffLocation).FirstOrDefault();
                            }
                        }

                        // No usable site: prompt for GPS or permission if either is missing, hide
                        // the content and show the warning. The return still runs the finally
                        // block, which closes the loading indicator.
                        if (employeeTimeModel == null)
                        {
                            if (!IsGpsEnabled() || !IsLocationPermissionGranted())
                            {
                                CheckGPSIsEnabled();
                            }
                            this.llContent.Visibility = Android.Views.ViewStates.Gone;
                            this.txtWarning.Visibility = Android.Views.ViewStates.Visible;
                            return;
                        }
                        else
                        {
                            this.txtWarning.Visibility = Android.Views.ViewStates.Gone;
                            this.llContent.Visibility = Android.Views.ViewStates.Visible;
                        }

                        this.RunOnUiThread(() =>
                        {
                            DateTime sd = employeeTimeModel.ServerDate;
                            // Rebuilding the date keeps only whole seconds, so the per-second
                            // clock starts on an exact second boundary.
                            this.currentDate = new DateTime(sd.Year, sd.Month, sd.Day, sd.Hour, sd.Minute, sd.Second);

                            this.txtDate.Text = String.Format("{0:yyyy/MM/dd}, {1}", currentDate, HRMobileUtils.DayName(currentDate.DayOfWeek));
                            this.txtWorkTime.Text = string.IsNullOrEmpty(employeeTimeModel.BeginTime) ? " - " :
                                                        String.Format("{0} - {1}", employeeTimeModel.BeginTime, employeeTimeModel.EndTime);
                            this.txtLocation.Text = string.Format("Байршил: {0}", employeeTimeModel.LocationName);
                            this.txtLastRegister.Text = string.Format("Сүүлийн бүртгүүлсэн цаг: {0}", employeeTimeModel.LastRegisterTime);
                        });

                        // A site with both coordinates at 0 is treated as having no configured
                        // location; no marker is drawn and a warning is shown instead.
                        if (employeeTimeModel.Latitude == 0M && employeeTimeModel.Longtitude == 0M)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Цаг бүртгэлийн систем дээр цаг бүргүүлэх байршил тодорхойлоогүй байна!", "Анхааруулга");
                        }
                        else
                        {
                            DrawLocation();
                        }

                    }
                    else
                    {
                        // An empty or null list shows the same no-location warning, and the
                        // content visibility is left unchanged.
                        UserInterfaceUtils.ShowWarning(this, "Цаг бүртгэлийн систем дээр цаг бүргүүлэх байршил тодорхойлоогүй байна!", "Анхааруулга");
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        public void OnMapReady(GoogleMap map)
        {
            googleMap = map;
            googleMap.MapType = GoogleMap.MapTypeNormal;

            googleMap.UiSettings.CompassEnabled = true;
            googleMap.UiSettings.ZoomControlsEnabled = true;

            // The layout adjustment runs once, because locationButton is set on the first pass. It
            // looks up the ImageView with id 2 inside the map fragment's view, clears its top
            // alignment (0 removes the rule) and aligns it to the bottom with a 275-pixel bottom
            // margin.
            if (mapFragment.View != null && locationButton == null)
            {
                locationButton = mapFragment.View.FindViewById<ImageView>(2);

                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)locationButton.LayoutParameters;
                layoutParams.AddRule(LayoutRules.AlignParentTop, 0);
                layoutParams.AddRule(LayoutRules.AlignParentBottom, 1);
                layoutParams.SetMargins(0, 0, 0, 275);
            }

            // Enabling the my-location layer is what lets googleMap.MyLocation, which LoadData and
            // Save use, become non-null.
            if (IsGpsEnabled() && IsLocationPermissionGranted())
            {
                googleMap.MyLocationEnabled = true;
                LoadData();
            }
            else
            {
                CheckGPSIsEnabled();
            }
        }

        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // Increments the server-seeded date instead of reading the device clock, so the
                // shown time does not depend on device time settings.
                currentDate = currentDate.AddSeconds(1);
                this.txtCurrentTime.Text = currentDate.ToString("HH:mm");
                this.txtCurrentSecond.Text = String.Format(":{0}", currentDate.ToString("ss"));
            });
        }

        void CheckGPSIsEnabled()
        {
            // Resolves the first missing requirement: the GPS setting first, then permission, and
            // when both are present it re-enters OnMapReady, which loads the data.
            if (!IsGpsEnabled())
            {
                UserInterfaceUtils.ShowQuestion(this, "GPS асаагаагүй үед цагаа бүртгүүлэх боломжгүй! \nGPS асаах тохиргоог нээх үү?", "GPS унтраалттай байна", () =>
                {
                    // The intent is started from the application context, not from an activity,
                    // and Android requires the NewTask flag in that case.
                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                    intent.AddFlags(ActivityFlags.NewTask);
                    Application.Context.StartActivity(intent);
                });
            }
            else
            {
                if (!IsLocationPermissionGranted())
                {
                    // When Android says a rationale should be shown, the user is offered the app
                    // details settings page; otherwise a normal permission request is made with
                    // request code 0.
                    if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                    {
                        UserInterfaceUtils.ShowQuestion(this, "GPS- ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Location", "GPS-ашиглах зөвшөөрөл хийгдээгүй байна", () =>
                        {
                            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                            // The package URI makes the settings screen open this app's own
                            // details page.
                            var uri = Android.Net.Uri.FromParts("package", this.PackageName, null);
                            intent.SetData(uri);
                            intent.AddFlags(ActivityFlags.NewTask);
                            Application.Context.StartActivity(intent);
                        });
                    }
                    else
                    {
                        // Request code 0 is matched in OnRequestPermissionsResult.
                        RequestPermissions(PermissionsGroupLocation, 0);
                    }
                }
                else
                {
                    if (googleMap != null)
                    {
                        googleMap.MyLocationEnabled = true;
                        OnMapReady(googleMap);
                    }
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 0)
            {
                // Both location permissions must be granted, at indices matching
                // PermissionsGroupLocation; if fewer than two results arrive, this counts as a
                // denial.
                if (grantResults != null && grantResults.Length > 1 && grantResults[0] == Android.Content.PM.Permission.Granted && grantResults[1] == Android.Content.PM.Permission.Granted)
                {
                    LoadData();
                }
                else
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Байршил тодорхойлохыг зөвшөөрсөнгүй!", "Анхааруулга");
                    // The warning label is only visible when LoadData has hidden the content, so
                    // this text explains why no site was shown.
                    this.txtWarning.Text = "Байршил тодорхойлох зөвшөөрөл хийгдээгүй байна!";
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        bool IsGpsEnabled()
        {
            LocationManager locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // Only the GPS provider counts; having only network-based location enabled still
            // reports false.
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        bool IsLocationPermissionGranted()
        {
            // Both fine and coarse permission are required; either one alone returns false.
            return ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted &&
                    ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted;
        }

        /// <summary>
        /// Puts a marker on the selected site and centres the camera on it at zoom level 14; it
        /// returns without drawing if no site has been chosen.
        /// </summary>
        void DrawLocation()
        {
            if (employeeTimeModel == null)
            {
                return;
            }

            UserInterfaceUtils.ShowLoading(this);

            decimal lat = employeeTimeModel.Latitude;
            decimal lon = employeeTimeModel.Longtitude;

            // The site coordinates are stored as decimal and are converted to double for the map
            // API.
            var pin = new LatLng(Convert.ToDouble(lat), Convert.ToDouble(lon));
            var marker = new MarkerOptions()
                            .SetPosition(pin)
                            .SetTitle(employeeTimeModel.LocationName)
                            .SetSnippet("Бүртгүүлэх байршил")
                            .Anchor(0.5f, 0.5f)
                            .InfoWindowAnchor(0.5f, 0.2f)
                            .Draggable(true)
                            .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_red));

            BitmapDescriptor bitmapDescriptor =
                    BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_red);
            marker.SetIcon(bitmapDescriptor);

            googleMap.AddMarker(marker);
            var position = CameraUpdateFactory.NewLatLngZoom(pin, 14);
            googleMap.MoveCamera(position);

            UserInterfaceUtils.CloseLoading();
        }

        async void Save(int inOutMode)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The checks run in order: a configured site, a known current position, a position
                // that is not from a mock provider, and distance within the site radius; the
                // server is called only if all of them pass.
                if (employeeTimeModel.Latitude == 0M && employeeTimeModel.Longtitude == 0M)
                {
                    UserInterfaceUtils.ShowWarning(this, "Цаг бүртгэлийн систем дээр цаг бүргүүлэх байршил тодорхойлоогүй байна!", "Анхааруулга");
                }
                else
                {
                    if (googleMap.MyLocation == null)
                    {
                        UserInterfaceUtils.ShowWarning(this, "Таны байршил тодорхойгүй байна!", "Анхааруулга");
                        // Returning here still runs the finally block, so the loading indicator is
                        // closed.
                        return;
                    }

                    // A location reported by a mock provider is refused, so a simulated position
                    // cannot be used to register time.
                    if (googleMap.MyLocation.IsFromMockProvider)
                    {
                        UserInterfaceUtils.ShowWarning(this, "Хуурамч GPS харуулагч ашигласан байна!", "Анхааруулга");
                        return;
                    }

                    // The distance is measured from the current map position to the selected
                    // site's coordinates, using the same Distance helper that LoadData uses to
                    // rank sites.
                    double radius = HRMobileUtils.Distance(googleMap.MyLocation.Latitude, googleMap.MyLocation.Longitude,
                                                            Convert.ToDouble(employeeTimeModel.Latitude), Convert.ToDouble(employeeTimeModel.Longtitude));

                    // The comparison is strict: a distance exactly equal to LocationRadius is
                    // rejected, e.g. radius 0.5 and distance 0.5 shows the not-at-location
                    // warning.
                    if (employeeTimeModel.LocationRadius > radius)
                    {
                        using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            string res = await businessLogic.SaveEmployeeInOutData(inOutMode, "G", employeeTimeModel.IsWorkDay, employeeTimeModel.LocationPkId);

                            DateTime registeredTime;
                            // A response that parses as a date is treated as the registered time
                            // and shown with arrival or departure wording; any other response text
                            // is shown as it is.
                            if (DateTime.TryParse(res.Trim(), out registeredTime))
                            {
                                UserInterfaceUtils.ShowNotificationInfo(this, String.Format("Цаг бүртгэл амжилттай хадгалагдлаа! \nТаны {0} цаг: {1}", inOutMode == 0 ? "ирсэн" : "явсан", res), "Амжилттай.");
                            }
                            else
                            {
                                UserInterfaceUtils.ShowNotificationInfo(this, res, "Амжилттай.");
                            }
                        }

                        // Reloading refreshes the last-registration label and re-selects the
                        // nearest site from the current position.
                        LoadData();
                    }
                    else
                    {
                        UserInterfaceUtils.ShowWarning(this, "Та бүртгүүлэх байршил дээрээ очоогүй байна!", "Анхааруулга");
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
