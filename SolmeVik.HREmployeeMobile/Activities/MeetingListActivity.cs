/*
 * Shows meetings within a chosen date range and opens a meeting screen, either for an existing
 * item or for a new one. InitControls binds the views and wires the grid click, the add button and
 * the date filter. It then starts an asynchronous check of the director departments, which decides
 * whether the add button appears. The list reloads on every resume and whenever the filter value
 * changes, and each load replaces the adapter that the item click handler reads from. Both loads
 * show a loading indicator, close it in finally and report failures in an error dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using System;
using System.Collections.Generic;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.Adapters;

namespace SolmeVik.HREmployeeMobile.Activities {
    [Activity(Label = "Хурлын жагсаалт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MeetingListActivity : BaseAppCompatActivity {

        /// <summary>
        /// Rebuilt on every list load; the item click handler indexes into whichever instance is
        /// current at the time of the tap.
        /// </summary>
        private MeetingListAdapter meetingListAdapter;

        private SmartGridView sgvData;
        private SmartImageView imgNull;
        private Google.Android.Material.FloatingActionButton.FloatingActionButton btnAdd;
        private SmartDateFilter dateFilter;

        public MeetingListActivity() {
            LayoutName = "meeting_list";
        }

        public override void InitControls() {
            base.InitControls();

            sgvData = this.FindViewById<SmartGridView>("sgvData");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            btnAdd = this.FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>("btnAdd");
            dateFilter = this.FindViewById<SmartDateFilter>("dateFilter");

            this.Window.SetSoftInputMode(SoftInput.AdjustPan);

            sgvData.ItemClick += SgvData_ItemClick;
            btnAdd.Click += BtnAdd_Click;
            // Any date change triggers a full reload using the filter's current BeginDate and
            // EndDate.
            dateFilter.EditValueChanged += (a, b) => LoadListData();

            // Not awaited, since the method is async void; it can overlap with a list load, and it
            // handles its own exceptions.
            LoadDirectorData();
        }

        /// <summary>
        /// Reloads each time the screen returns to the foreground, so edits made in MeetingActivity
        /// show up on return.
        /// </summary>
        protected override void OnResume() {
            base.OnResume();

            // LoadListData catches its own errors after its first await, so this catch only sees
            // failures thrown before that point.
            try {
                LoadListData();
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private async void LoadDirectorData() {
            try {
                UserInterfaceUtils.ShowLoading(this);

                List<Department> directorInfo = new List<Department>();

                using (var bll = new HREmployeeMobileBusinessLogic()) {
                    var result = await bll.GetDirectorDepartments();
                    directorInfo = result;
                }

                // The add button is made visible only when at least one director department comes
                // back; a null or empty result leaves it in the state set by the layout.
                if (directorInfo != null && directorInfo.Count > 0) {
                    btnAdd.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private async void LoadListData() {
            try {
                List<MeetingListModel> resultData = new List<MeetingListModel>();

                UserInterfaceUtils.ShowLoading(this);

                using (var bll = new HREmployeeMobileBusinessLogic()) {
                    var result = await bll.GetEmployeeMeetingList(dateFilter.BeginDate, dateFilter.EndDate);
                    resultData = result;
                }

                // A new adapter is assigned even for a null or empty result, so rows from the
                // previous range are cleared.
                meetingListAdapter = new MeetingListAdapter(this, resultData);
                sgvData.Adapter = meetingListAdapter;

                // With zero meetings, the placeholder image replaces the grid.
                if (resultData != null && resultData.Count > 0) {
                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;
                }
                else {
                    imgNull.Visibility = ViewStates.Visible;
                    sgvData.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e) {
            // A new meeting opens editable and without a PkId.
            ActivityUtils.StartActivity<MeetingActivity>(this,
                new Dictionary<string, object> {
                    { "IsEditable", true }
                });
        }

        private void SgvData_ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
            try {
                var item = meetingListAdapter[e.Position];

                if (item == null) return;

                var extras = new Dictionary<string, object>();

                // Only the exact string "Y" grants edit rights; any other value, including null,
                // opens the meeting read-only.
                if (item.IsModerator == "Y") {
                    extras.Add("IsEditable", true);
                }
                else {
                    extras.Add("IsEditable", false);
                }

                // DocumentPkId tells MeetingActivity which existing meeting to load.
                extras.Add("PkId", item.DocumentPkId);

                ActivityUtils.StartActivity(typeof(MeetingActivity), this, extras);
            }
            catch (Exception ex) {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
