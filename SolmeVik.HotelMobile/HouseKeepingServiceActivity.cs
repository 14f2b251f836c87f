/*
 * Shows hotel rooms with their housekeeping status and lets the user tick several rooms and change
 * their status together. LoadData fetches the rooms and narrows them to the chosen location when
 * one is set. It then passes them to SetRoomCount, which rebuilds the status tags with per-status
 * counts and calls RefreshData to bind a fresh adapter to the list. Tapping a tag filters rooms by
 * status code, and tapping a row toggles it in roomList. The change button validates that
 * selection, asks for the new status in a dialog and saves it through ChangeRoomStatus, which
 * reloads. The fields rooms, filteredListRoom, roomList and selectedStatus carry state between
 * these handlers, and the selection is cleared on every reload and tag change.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.Droid.Controls;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.HotelMobile.Views.DialogView;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.UI.Interfaces;

namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// Өрөөний төлөв унших болон өөрчлөх цонх
    /// </summary>
    [Activity(Label = "Цэвэрлэгээ", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class HouseKeepingServiceActivity : BaseAppCompatActivity, IAdapterActionListener
    {
        /// <summary>
        /// Rooms from the last load, narrowed to the selected location while one is set; the All
        /// tag count and the status filters read from it.
        /// </summary>
        private List<RoomView> rooms;
        /// <summary>
        /// Rooms matching the selected status tag, or the whole rooms list when All is selected.
        /// </summary>
        private List<RoomView> filteredListRoom;
        /// <summary>
        /// Rows the user has ticked for a bulk status change; membership is checked by PkId, and
        /// each entry also has IsClicked set.
        /// </summary>
        private List<RoomView> roomList = new List<RoomView>();
        private ListView lvRoom;
        private SmartTagCollection tagCollection;
        private SmartButton btnChangeStatus;
        /// <summary>
        /// Id of the selected tag: either All or a HouseKeepingStatus code copied from a grouped
        /// room; RefreshData picks its sort order from it.
        /// </summary>
        private string selectedStatus = "All";
        private CodeEdit cdeLocation;
        private bool isTagSelected = false;
        /// <summary>
        /// Location chosen in cdeLocation, which LoadData uses to keep only rooms at that location.
        /// </summary>
        private long LocationPkId { get; set; }
        /// <summary>
        /// Status picked in the confirmation dialog, passed on to ChangeRoomStatus.
        /// </summary>
        private long HouseKeepingStatusPkId;

        private HouseKeepingStatusAdapter adapter;
        /// <summary>
        /// Kept as a field so the Closed handler and ChangeRoomStatus can read and reset its
        /// IsConfirmed flag.
        /// </summary>
        private HouseKeepingStatusDialog dialog;

        public HouseKeepingServiceActivity()
        {
            LayoutName = "test";
            ActivityId = "HouseKeepingServiceActivity";
        }

        /// <summary>
        /// Location and tag handlers are wired before LoadData. LoadData is async void and may
        /// return at its first await, so this method can finish before any rooms arrive.
        /// </summary>
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                
                btnChangeStatus = FindViewById<SmartButton>(Resource.Id.btnChangeStatus);
                lvRoom = FindViewById<ListView>(Resource.Id.lvRoom);

                cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
                cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
                cdeLocation.Filled += CdeLocation_Filled;
                cdeLocation.Cleared += CdeLocation_Cleared;

                tagCollection = FindViewById<SmartTagCollection>(Resource.Id.tgCount);
                // Each tag shows the number of rooms per status, as computed in SetRoomCount.
                tagCollection.ShowCount = true;
                tagCollection.CurrentItemSelected += TagCollection_CurrentItemSelected;

                LoadData();

                btnChangeStatus.Click += BtnChangeStatus_Click;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Reload path used at start, after a location change and after a status save: fetch,
        /// filter by location, rebuild the tags and the list, then drop the previous selection.
        /// </summary>
        protected async override void LoadData()
        {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                try
                {
                    // The loading indicator opened here is closed by the finally block of
                    // RefreshData, which is reached through SetRoomCount.
                    UserInterfaceUtils.ShowLoading(this);

                    rooms = await businessLogic.GetRoomDetailInfo();
                    // The list is narrowed to LocationPkId only while the editor reports an
                    // existing value; otherwise rooms from every location are kept.
                    if (cdeLocation.IsExists)
                    {
                        rooms = rooms.Where(r => r.LocationPkId == LocationPkId).ToList();
                    }
                    // Rebuilds the tags, resets the selection to All and binds a new adapter, so
                    // adapter is non-null by the time the lines below use it.
                    SetRoomCount(rooms);
                    // Clears IsClicked on previously ticked rooms before emptying roomList, so no
                    // stale row stays marked.
                    roomList.ForEach(a => a.IsClicked = false);
                    roomList.Clear();
                    adapter.NotifyDataSetChanged();
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                }
                
            }
        }

        /// <summary>
        /// Binds lstData to the list through a new adapter, sorted by the selected tag. All and C
        /// sort by EndDate, newest first; P sorts by BeginDate, newest first; any other code keeps
        /// the given order. Each call creates a new adapter, so the action listener is set again at
        /// the end so that row taps reach OnButtonClickListener.
        /// </summary>
        private void RefreshData(List<RoomView> lstData)
        {
            var filterList = new List<RoomView>();

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                if (selectedStatus == "All" || selectedStatus == "C")
                {
                    filterList = lstData.OrderByDescending(a => a.EndDate).ToList();
                }
                else if (selectedStatus == "P")
                {
                    filterList = lstData.OrderByDescending(a => a.BeginDate).ToList();
                } 
                else
                {
                    filterList = lstData;
                }

                adapter = new HouseKeepingStatusAdapter(this, filterList, null);
                adapter.NotifyDataSetChanged();

                lvRoom.Adapter = adapter;
                adapter.SetActionButtonListener(this);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Тагны тоо дүйцэхэд
        /// </summary>
        private void SetRoomCount(List<RoomView> lstData)
        {
            // Each group of equal HouseKeepingStatusPkId becomes a tag whose Id is the group's
            // HouseKeepingStatus code, which the tag handler later matches rooms against. Name
            // gives PkId 1 and 2 fixed labels and every other PkId a third label. Example: rooms
            // Id 1/status 2, Id 2/status 1, Id 3/status 2 give the tags status 2 (count 2) then
            // status 1 (count 1).
            var source = lstData.OrderBy(a => a.Id)
                        .GroupBy(a => a.HouseKeepingStatusPkId)
                        .Select(a => new SmartTagModel()
                        {
                            Id = a.First().HouseKeepingStatus.ToString(),
                            Name = a.First().HouseKeepingStatusPkId == 1 ? "Цэвэрлэж дууссан" : a.First().HouseKeepingStatusPkId == 2 ? "Бохир" : "Цэвэрлэж эхэлсэн",
                            Count = a.Count()
                        });
            // The All tag comes first and counts every room in rooms, so index 0 below selects it.
            List<SmartTagModel> tags = new List<SmartTagModel>()
            {
                new SmartTagModel { Name = "Бүх", Id = "All", Count = rooms.Count() }
            };

            tags.AddRange(source);

            tagCollection.ListSource = tags;
            // Selection returns to All after every rebuild, and RefreshData(rooms) shows the
            // unfiltered list to match.
            tagCollection.SelectedItemIndex = 0;
            tagCollection.RefreshData();
            RefreshData(rooms);
        }

        /// <summary>
        /// Цэвэрлэгээний төлөв өөрчлөх функц
        /// </summary>
        private async void ChangeRoomStatus(List<RoomView> rooms, long houseKeepingStatusPkId)
        {
            using (var businessLogic = new HotelMobileBusinessLogic())
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);

                    // Saves houseKeepingStatusPkId for every room in the list passed in; if the
                    // save throws, the reload is skipped and the error is shown.
                    await businessLogic.SetHouseKeepingStatus(houseKeepingStatusPkId, rooms);

                    // Clears the confirmation flag once the save has succeeded.
                    dialog.IsConfirmed = false;
                    UserInterfaceUtils.ShowNotificationInfo(this, "Цэвэрлэгээний төлөв амжилттай солигдлоо.", "Амжилттай.");
                    LoadData();
                    if (selectedStatus == "All")
                    {
                        RefreshData(rooms);
                    }
                    else
                    {
                        RefreshData(filteredListRoom);
                    }
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }

            }
        }

        /// <summary>
        /// Form дээр өөрчлөгдсөн утга бичигдсэн эсэх
        /// </summary>
        private bool Validate(List<RoomView> rooms)
        {
            // Returns false when nothing is ticked or when any two ticked rooms differ in
            // HouseKeepingStatusPkId, and shows a warning for each case. For an empty list the
            // loop bound is -1, so only the first warning appears. Example: the statuses [2,2,1]
            // fail at i=0, j=2.
            bool isValid = true;

            if (rooms == null || rooms.Count() == 0)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Төлөв өөрчлөх мөр сонгогдоогүй байна.", "Анхааруулга");
                isValid = false;
            }

            for (int i = 0; i < rooms.Count() - 1; i++)
            {
                for (int j = 0; j < rooms.Count(); j++)
                {
                    if (rooms[i].HouseKeepingStatusPkId != rooms[j].HouseKeepingStatusPkId)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Зөвхөн ижил цэвэрлэгээний төлөвтэй өрөөнүүдийн төлвийг олноор өөрчлөх боломжтой.", "Анхааруулга");
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Clears the current selection, then takes the tapped tag's Id and shows only the rooms
        /// whose HouseKeepingStatus equals it, or every room for All.
        /// </summary>
        private void TagCollection_CurrentItemSelected(object sender, int position)
        {
            try
            {
                roomList.ForEach(a => a.IsClicked = false);
                roomList.Clear();
                adapter.NotifyDataSetChanged();

                // The sender must be the selected SmartTagModel; any other sender makes the cast
                // null, and the catch below reports the resulting exception.
                selectedStatus = (sender as SmartTagModel).Id;
                if(selectedStatus != "All")
                {
                    filteredListRoom = rooms.Where(a => a.HouseKeepingStatus == selectedStatus).ToList();
                    RefreshData(filteredListRoom);
                    isTagSelected = true;
                }
                else
                {
                    filteredListRoom = rooms;
                    RefreshData(filteredListRoom);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Adapter callback for row actions, where only ViewClick toggles selection. A row already
        /// in roomList (same PkId) is unmarked and removed, otherwise it is added, and the adapter
        /// redraws either way.
        /// </summary>
        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            var row = (e.SelectedObject as RoomView);

            if (row == null)
                return;
            if (e.EventType == "ViewClick")
            {
                row.IsClicked = true;

                if (row.IsClicked)
                {
                    var isContain = roomList.Any(a => a.PkId == row.PkId);

                    if (isContain)
                    {
                        row.IsClicked = false;
                        roomList.Remove(row);
                        adapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        roomList.Add(row);
                        adapter.NotifyDataSetChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the status dialog only for a valid selection, seeded with the first ticked room's
        /// status, which Validate has made equal across all ticked rooms.
        /// </summary>
        private void BtnChangeStatus_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValid = Validate(roomList);
                if (isValid)
                {
                    // Value throws when that status is null; the catch below reports it.
                    dialog = new HouseKeepingStatusDialog(this, roomList[0].HouseKeepingStatusPkId.Value);
                    dialog.Show();
                    // The handler acts only on a confirmed dialog and hands the chosen status and
                    // the current roomList to ChangeRoomStatus.
                    dialog.Closed += (s, args) =>
                    {
                        if (dialog.IsConfirmed)
                        {
                            HouseKeepingStatusPkId = dialog.HouseKeepingStatusPkId;
                            ChangeRoomStatus(roomList, HouseKeepingStatusPkId);
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void CdeLocation_Cleared(object sender, EventArgs e)
        {
            // LoadData applies the location filter only while cdeLocation.IsExists holds.
            LoadData();
        }

        private void CdeLocation_Filled(object sender, EventArgs e)
        {
            // Stores the chosen location before reloading so that LoadData filters by it.
            LocationPkId = cdeLocation.PkId;
            LoadData();
        }
    }
}
