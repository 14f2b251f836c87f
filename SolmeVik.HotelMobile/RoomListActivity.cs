/*
 * Shows the room list with a row of tags, one per room type plus an "All" tag, each with a room
 * count. When data is loaded, SetDatasource keeps the full list in roomList and rebuilds the tags
 * from it. Picking a tag filters roomList by RoomTypePkId and feeds the result back through
 * SetDatasource. The fromTag flag marks that call, so the tags and the full list are not rebuilt
 * from the filtered subset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Syncfusion.Data.Extensions;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний жагсаалт", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class RoomListActivity : BaseInfoListViewActivity<RoomView>
    {
        SmartTagCollection tagCollection;
        /// <summary>
        /// Holds the full, unfiltered room list that every tag filter starts from.
        /// </summary>
        List<RoomView> roomList { get; set; }
        List<RoomView> filteredList { get; set; }
        InfoRoomListViewAdapter adapter;
        string selectedStatus = "All"; // Default all roomType
        /// <summary>
        /// Counts adapter creations since the last LoadData; only the first creation stores its
        /// list into roomList.
        /// </summary>
        int loadCount;
        /// <summary>
        /// Set only by a tag selection and cleared at the end of each SetDatasource call.
        /// </summary>
        bool fromTag = false;

        public RoomListActivity()
        {
            this.ActivityId = "RoomList";
            this.ListModelName = "RoomView";
            this.ModelName = "RoomView";
            this.LayoutName = "room_list";
            this.SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
            this.EntryFormType = typeof(RoomActivity);
        }

        public override void InitControls()
        {
            // The tag control is looked up before base.InitControls runs, and ShowCount makes each
            // tag display its Count.
            this.tagCollection = FindViewById<SmartTagCollection>(Resource.Id.rlt_TagCollection);
            this.tagCollection.ShowCount = true;
            this.tagCollection.CurrentItemSelected += TagCollection_CurrentItemSelected;
            base.InitControls();
        }

        protected override void LoadData()
        {
            base.LoadData();
            // The reset lets the next adapter creation capture its list as the full roomList.
            loadCount = 0;
        }

        protected override InfoListViewAdapter<RoomView> GetInfoListViewAdapter(List<RoomView> list)
        {
            if (loadCount == 0)
            {
                roomList = list;
                loadCount++;
            }
            this.adapter = new InfoRoomListViewAdapter(this, list, null);
            return adapter;
        }

        protected override void SetDatasource<T>(List<T> list)
        {
            // Tags and roomList are rebuilt only for data that does not come from a tag filter, so
            // a filtered subset never replaces the full list or shrinks the tag counts.
            if (!fromTag)
            {
                roomList = list.Cast<RoomView>().ToList();
                var intagCollection = ((System.Collections.IEnumerable)list).ToList<RoomView>();
                // Rooms are ordered by Id and grouped by room type; each tag takes its Id and Name
                // from the first room in its group. Rooms of types 3, 3 and 5 give tags "3" with
                // Count 2 and "5" with Count 1.
                var tagFilter = intagCollection.OrderBy(a => a.Id).GroupBy(a => a.RoomTypePkId).Select(a => new SmartTagModel() { Id = a.First().RoomTypePkId.ToString(), Name = a.First().RoomTypeName, Count = a.Count()});
                // The "All" tag always comes first with the total room count, so three rooms give
                // "All" a count of 3.
                List<SmartTagModel> tagCollectionDataSource = new List<SmartTagModel>
                {
                    new SmartTagModel()
                    {
                        Name = "Бүх",
                        Id = "All",
                        Count = list.Count()
                    }
                };
                tagCollectionDataSource.AddRange(tagFilter);
                tagCollection.ListSource = tagCollectionDataSource;
                // Reloading the data always moves the selection back to "All".
                tagCollection.SelectedItemIndex = 0;
                tagCollection.RefreshData();
            }
            base.SetDatasource(list);
            // The flag is cleared after the base call, so the next plain data load rebuilds the
            // tags again.
            fromTag = false;
        }

        private void TagCollection_CurrentItemSelected(object sender, int position)
        {
            try
            {
                // The tag's Id is either "All" or a room type key written as a string when the
                // tags were built.
                selectedStatus = (sender as SmartTagModel).Id;
                if (selectedStatus != "All")
                {
                    fromTag = true;
                    // The Id string is converted back to a number to compare with RoomTypePkId; a
                    // tag Id that is not a number throws here and is reported by the catch below.
                    filteredList = roomList.Where(a => a.RoomTypePkId == Convert.ToInt64(selectedStatus)).ToList();
                    SetDatasource(filteredList);
                }
                else
                {
                    fromTag = true;
                    // "All" reuses the full roomList itself rather than a filtered copy.
                    filteredList = roomList;
                    SetDatasource(filteredList);
                }
            }
            catch (Exception error)
            {
                UserInterfaceUtils.ShowError(this, error, "Алдаа");
            }
        }
    }
}
