/*
 * Fetches a list of support videos from a remote service and shows them in a grid, filtered by
 * category tags built from the video groups. LoadData posts the application name and hardware id,
 * keeps the returned videos and groups in fields, turns the groups into tags with video counts,
 * and fills the grid through OnLoadData. Selecting a tag refilters the stored lists without
 * another request, and the swipe gesture and every resume call LoadData again. Tapping a video
 * first posts an encrypted access record for it and then opens its page in the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Видео Контент", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VideoContentListActivity : BaseAppCompatActivity
    {
        #region Properties

        /// <summary>
        /// Rebuilt on each non-empty OnLoadData; the item click handler reads it to map a grid
        /// position back to its video.
        /// </summary>
        private VideoContentListAdapter _adapter = null;
        /// <summary>
        /// Filled by LoadData and read by the tag selection handler, so a tag filters whatever the
        /// last successful load returned.
        /// </summary>
        private List<SupportVideosContent> _listVideoContent = null;
        private List<SupportVideosContentGroup> _listVideoContentGroup = null;

        private SmartGridView _gridView;
        private SmartImageView _imageViewIsNull;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private SmartTagCollection _smartTagCollection;

        #endregion

        #region Constructors

        public VideoContentListActivity()
        {
            // Names the layout resource the views below are looked up in.
            LayoutName = "ui_videocontent_list";
        }

        #endregion

        #region Overridden

        public override void InitControls()
        {
            base.InitControls();

            this._gridView = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvData");
            this._imageViewIsNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            this._smartTagCollection = ResourcesUtils.FindViewById<SmartTagCollection>(this, "smartTagCollection");
            this._swipeRefreshLayout = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");
            this._smartTagCollection.ShowCount = true;

            this._smartTagCollection.CurrentItemSelected += _smartTagCollection_CurrentItemSelected;
            this._gridView.ItemClick += _gridView_ItemClick;
            this._swipeRefreshLayout.Refresh += _swipeRefreshLayout_Refresh;

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // Views and handlers are wired above, so the first load can fill the tags and the
            // grid.
            this.LoadData();
        }
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Reloads from the service each time the activity comes back to the foreground.
                this.LoadData();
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

                string serviceUrl = "https://supportapi.vendor.example/api/support/GetVideoContentList";

                ServiceProxy serviceProxy = new ServiceProxy();

                object request = new
                {
                    ApplicationName = ApplicationController.CurrentApplicationConfig.ApplicationName,
                    HardwareId = MobileUtils.GetHardwareId(),
                };

                string requestJson = JsonConvert.SerializeObject(request);

                SupportVideosContentModel response = await serviceProxy.PostAsync<SupportVideosContentModel>(serviceUrl, requestJson, "<SERVICE_CREDENTIALS>");

                // Reset before the check, so an empty response leaves the tag handler filtering an
                // empty list.
                _listVideoContent = new List<SupportVideosContent>();

                if (response != null && response.VideosContents != null && response.VideosContents.Count > 0)
                {
                    _listVideoContent = response.VideosContents;
                    _listVideoContentGroup = response.VideosContentGroups;

                    // One tag per group PkId: its Id is the group's SortedOrder, which later acts
                    // as a prefix, and its Name is the group's Id.
                    List<SmartTagModel> temp1 = _listVideoContentGroup.GroupBy(x => x.PkId).Select(a => new SmartTagModel() { Id = a.First().SortedOrder.ToString(), Name = a.First().Id, Count = 0 }).ToList();

                    foreach (var item in temp1)
                    {
                        // A tag counts videos in every group whose SortedOrder starts with the
                        // tag's Id. With groups "01", "0102" and "02", tag "01" counts the videos
                        // of both "01" and "0102", while tag "0102" counts only its own.
                        item.Count = _listVideoContent.Where(a => _listVideoContentGroup.Where(b => b.SortedOrder.StartsWith(item.Id)).Select(c => c.PkId).ToList().Contains(a.VideoContentGroupPkId.Value)).Count();
                    }

                    List<SmartTagModel> temp3 = new List<SmartTagModel>();
                    // Tags with no videos are left out, so index 0 below is the first tag that has
                    // videos.
                    temp3.AddRange(temp1.Where(x => x.Count > 0));

                    _smartTagCollection.ListSource = temp3;
                    _smartTagCollection.SelectedItemIndex = 0;

                    _smartTagCollection.RefreshData();

                    // The first grid is filtered by the SortedOrder prefix of the first group in
                    // the response order, using the same rule as the tag counts.
                    List<long> tempPkIds = _listVideoContentGroup.Where(c => c.SortedOrder.StartsWith(_listVideoContentGroup[0].SortedOrder)).Select(x => x.PkId).ToList();

                    OnLoadData(_listVideoContent.Where(a => tempPkIds.Contains(a.VideoContentGroupPkId.Value)).ToList());
                }
                else
                {
                    _imageViewIsNull.Visibility = ViewStates.Visible;
                    _gridView.Visibility = ViewStates.Gone;
                }
            }
            catch { }
            finally
            {
                // Runs after a success, an empty response or a swallowed exception, so the loading
                // indicator is always closed.
                UserInterfaceUtils.CloseLoading();
            }
        }

        #endregion

        #region Event Handlers

        private async void _gridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                SupportVideosContent item = _adapter[e.Position];

                // The access record is valid for one day from the moment of the tap.
                SupportVideosContentAccessModel request = new SupportVideosContentAccessModel()
                {
                    CreatedDate = DateTime.Now,
                    ExpiredDate = DateTime.Now.AddDays(1),
                    HardwareId = MobileUtils.GetHardwareId(),
                    VideoContentPkId = item.PkId
                };

                // The record is serialized to JSON, encrypted, and Base64-encoded, then sent as
                // the single Key field.
                string encyptionData = Convert.ToBase64String(CryptoUtils.Encrypt(JsonConvert.SerializeObject(request)));

                ServiceProxy serviceProxy = new ServiceProxy();

                object requestAccess = new
                {
                    Key = encyptionData
                };

                string requestJsonAccess = JsonConvert.SerializeObject(requestAccess);

                // Awaited before the browser opens; if this post throws, the catch swallows it and
                // no page is opened.
                await serviceProxy.PostAsync<object>("https://supportapi.vendor.example/api/support/SaveVideoContentAccess", requestJsonAccess, "<SERVICE_CREDENTIALS>");

                // The video page address is built from the video's PkId.
                string url = string.Format("https://videos.vendor.example/videocontent/{0}", item.PkId);

                Intent browserIntent = new Intent(Intent.ActionView);
                browserIntent.SetData(Android.Net.Uri.Parse(url));
                this.StartActivity(browserIntent);
            }
            catch { }
        }
        private void OnLoadData(List<SupportVideosContent> list)
        {
            try
            {
                // Null and empty lists both show the placeholder image and hide the grid; only a
                // non-empty list replaces the adapter.
                if (list is null)
                {
                    _imageViewIsNull.Visibility = ViewStates.Visible;
                    _gridView.Visibility = ViewStates.Gone;
                }
                else if (list.Count > 0)
                {
                    _adapter = new VideoContentListAdapter(this, list);
                    _gridView.Adapter = _adapter;

                    _imageViewIsNull.Visibility = ViewStates.Gone;
                    _gridView.Visibility = ViewStates.Visible;

                    _adapter.NotifyDataSetChanged();
                }
                else
                {
                    _imageViewIsNull.Visibility = ViewStates.Visible;
                    _gridView.Visibility = ViewStates.Gone;
                }
            }
            catch { }
        }
        private void _smartTagCollection_CurrentItemSelected(object sender, int index)
        {
            // The sender is the selected tag; its Id is the SortedOrder prefix used to pick
            // matching groups, and the index argument is not used.
            string tempId = (sender as SmartTagModel).Id;

            OnLoadData(_listVideoContent.Where(a => _listVideoContentGroup.Where(b => b.SortedOrder.StartsWith(tempId)).Select(c => c.PkId).ToList().Contains(a.VideoContentGroupPkId.Value)).ToList());
        }
        private void _swipeRefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            // LoadData is async void, so it returns at its first await and the refresh spinner is
            // cleared before the new data arrives.
            this.LoadData();

            this._swipeRefreshLayout.Refreshing = false;
        }

        #endregion
    }
}
