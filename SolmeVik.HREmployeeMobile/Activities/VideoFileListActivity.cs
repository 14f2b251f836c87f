/*
 * Lists video files from the server in a grid, with a tag strip for filtering by video type.
 * LoadData fetches the list, builds an "All" tag plus one counted tag per VideoTypePkId, and
 * passes the full list to RefreshData, which swaps in a new adapter or shows an empty-state image.
 * Selecting a tag filters the cached list, and tapping an item opens its URL, built from the
 * current connection's server and port, through a view intent. Data reloads on creation, on resume
 * and on swipe-to-refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Видео бичлэг", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class VideoFileListActivity : BaseAppCompatActivity
    {
        VideoFileListAdapter videoFileListAdapter;
        /// <summary>
        /// The full unfiltered list from the last load. Every tag filter starts from it, and only
        /// LoadData replaces it.
        /// </summary>
        List<VideoFileView> videoFileList;
        SmartGridView sgvData;
        SmartImageView imgNull;
        SwipeRefreshLayout swipeRefreshLayout1;
        private SmartTagCollection smartTagCollection;
        public VideoFileListActivity()
        {
            LayoutName = "ui_videofile_list";
        }
        public override void InitControls()
        {
            base.InitControls();
            sgvData = this.FindViewById<SmartGridView>("sgvData");
            imgNull = this.FindViewById<SmartImageView>("imgNull");
            smartTagCollection = this.FindViewById<SmartTagCollection>("smartTagCollection");
            swipeRefreshLayout1 = this.FindViewById<SwipeRefreshLayout>("swipeRefreshLayout1");
            // ShowCount makes the tags display the Count values set in LoadData.
            smartTagCollection.ShowCount = true;
            smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;
            sgvData.ItemClick += SgvData_ItemClick;
            // LoadData is async void and returns at its first await, so Refreshing turns false
            // while the request may still be running. The loading overlay covers the rest of the
            // wait.
            swipeRefreshLayout1.Refresh += (sender, args) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            Window.SetSoftInputMode(SoftInput.StateHidden);
            LoadData();
        }
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                this.ShowLoading();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    videoFileList = await businessLogic.GetVideoFiles();
                }
                if (videoFileList != null && videoFileList.Count > 0)
                {
                    List<SmartTagModel> lstData = new List<SmartTagModel>();
                    // The "All" tag comes first and SelectedItemIndex 0 selects it, so every
                    // reload shows the unfiltered list.
                    lstData.Add(new SmartTagModel() { Id = "All", Name = "Бүх", Count = videoFileList.Count });
                    // Groups by VideoTypePkId. Each tag's Id is the type key as text and its Name
                    // comes from the group's first item. For example, three videos of type 7 and
                    // two of type 9 give All(5), 7(3) and 9(2).
                    var lstGrp = videoFileList.GroupBy(video => video.VideoTypePkId).Select(group => new SmartTagModel { Id = group.First().VideoTypePkId.ToString(), Name = group.First().VideoTypeName, Count = group.Count() }).ToList();
                    lstData.AddRange(lstGrp);
                    smartTagCollection.SelectedItemIndex = 0;
                    smartTagCollection.ListSource = lstData;
                    smartTagCollection.RefreshData();
                    RefreshData(videoFileList);
                }
                else
                {
                    RefreshData(null);
                }
            }
            catch
            {
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        private void SgvData_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The adapter is rebuilt for each filter, so e.Position indexes the currently
                // shown list, not videoFileList.
                var itemData = videoFileListAdapter[e.Position];
                if (itemData != null)
                {
                    if (!string.IsNullOrEmpty(itemData.VideoUrl))
                    {
                        var url = string.Format("{3}{0}:{1}/{2}", FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationServer, FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationPort, itemData.VideoUrl, FENVOTRO.Application.ApplicationController.CurrentConnectionInfo.ApplicationServer.Contains("http") ? string.Empty : "http://");
                        var intent = new Intent(Intent.ActionView);
                        intent.SetData(Android.Net.Uri.Parse(url));
                        this.StartActivity(intent);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Creates a new adapter for every list instead of updating the old one. A null or empty
        /// list hides both the grid and the tag strip and shows imgNull.
        /// </summary>
        private void RefreshData(List<VideoFileView> lstData)
        {
            try
            {
                if (lstData != null && lstData.Count > 0)
                {
                    videoFileListAdapter = new VideoFileListAdapter(this, lstData);
                    sgvData.Adapter = videoFileListAdapter;
                    imgNull.Visibility = ViewStates.Gone;
                    sgvData.Visibility = ViewStates.Visible;
                    videoFileListAdapter.NotifyDataSetChanged();
                }
                else
                {
                    imgNull.Visibility = ViewStates.Visible;
                    smartTagCollection.Visibility = sgvData.Visibility = ViewStates.Gone;
                }
            }
            catch
            {
            }
        }
        private void SmartTagCollection_CurrentItemSelected(object sender, int position)
        {
            // The sender is the selected SmartTagModel. Its Id is either "All" or a type key that
            // long.Parse turns back into the VideoTypePkId used when the tags were built.
            string selectedId = (sender as SmartTagModel).Id;
            if (selectedId == "All")
            {
                RefreshData(videoFileList);
            }
            else
            {
                RefreshData(videoFileList.Where(video => video.VideoTypePkId == long.Parse(selectedId)).ToList());
            }
        }
    }
}
