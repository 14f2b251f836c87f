/*
 * Lists room service documents for a date range and room, newest first, with a search on document
 * number that runs on the device. InitControls wires the filter panel, refresh, add, search and
 * clear-search actions, and publishes LoadDatas through the static Load so other screens can
 * trigger a reload. LoadDatas either shows a subset it is given or fetches the full list, which it
 * keeps in the list field for the search to filter. The adapter's row buttons call back into
 * OnButtonClickListener, which sends Edit to EditRow and Delete to DeleteRow.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Views.Adapter;
using SolmeVik.Droid.UI;
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Text;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Core;
using System.Linq;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HotelMobile.Entity.Business;
using Android.Support.V7.Widget;

namespace SolmeVik.HotelMobile
{
	[Activity(Label = "Өрөөний үйлчилгээний баримтын жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	public class RoomServiceListActivity : BaseAppCompatActivity, IAdapterActionListener
	{
		#region Variables

		private ListView lvItems;
		private SmartButton btnAdd;
		private SmartImageButton imgBtn;
		private SmartEditText txtSearch;
		private CodeEdit cdeRoom;
		private SmartDateView dteFilter;

		/// <summary>
		/// The adapter is created again on every load rather than reused.
		/// </summary>
		private ServiceDocumentAdapter adapter;
		/// <summary>
		/// Full result of the last fetch. The search filters this list, not the subset on screen,
		/// and it stays null until the first fetch completes.
		/// </summary>
		private List<ServiceDocumentListModel> list;

		/// <summary>
		/// Set in InitControls to this instance's LoadDatas, so a caller without a reference to the
		/// activity can reload it. It points at whichever instance initialized last.
		/// </summary>
		public static Action<List<ServiceDocumentListModel>> Load;

		#endregion

		public RoomServiceListActivity() : base()
		{
			LayoutName = "service_list";

			ActivityId = "RoomServiceList";
		}

		/// <summary>
		/// Өгөгдөлтэй ажиллагч UI-д шилжүүлж байгаа хэсэг.
		/// </summary>
		public override void InitControls()
		{
			base.InitControls();

			btnAdd = FindViewById<SmartButton>(Resource.Id.btnAdd);
			imgBtn = FindViewById<SmartImageButton>(Resource.Id.imgBtn);
			txtSearch = FindViewById<SmartEditText>(Resource.Id.txtSearch);
			lvItems = FindViewById<ListView>(Resource.Id.lvItems);

			var llFilterButtons = FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilterButtons);
			var llFilter = FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilter);
			var ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
			var btnRefresh = FindViewById<SmartButton>(Resource.Id.btnRefresh);

			cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
			cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
			
			dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);
			// Both ends of the date filter default to the current moment, so the first load covers
			// today.
			dteFilter.BeginDate = DateTime.Now;
			dteFilter.EndDate = DateTime.Now;

			llFilterButtons.RemoveView(llFilter);

			llFilter.Visibility = Android.Views.ViewStates.Visible;
			ecFilter.SetContentLayout(llFilter);

			TooltipCompat.SetTooltipText(txtSearch, "Баримтын дугаараар хайх");

			btnRefresh.Click += (s, e) =>
			{
				ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

				LoadDatas();
			};

			btnAdd.Click += (a, b) =>
			{
				ActivityUtils.StartActivity(typeof(RoomServiceDocumentActivity), this);
			};
			
			imgBtn.Click += (a, b) =>
			{
				try
				{
					UserInterfaceUtils.ShowLoading(this);

					// A search runs only when the box is not blank. Both sides are lowercased, so
					// "ab" matches "RS-AB12". The untrimmed text is used, so trailing spaces are
					// part of the term.
					if (!string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
					{
						var searchValue = txtSearch.Text.ToLower();
						var SearchedList = list.Where(e => !string.IsNullOrEmpty(e.DocumentNumber) && e.DocumentNumber.ToLower().Contains(searchValue)).ToList();
						// ToList never returns null, so this check amounts to "no match": it warns
						// and keeps the current rows. The return still passes through finally,
						// which closes the loading indicator.
						if (SearchedList == null || SearchedList.Count == 0)
						{
							UserInterfaceUtils.ShowNotificationWarning(this, "Хайсан утга олдсонгүй.", "Анхааруулга");
							return;
						}

						// A non-empty subset makes LoadDatas skip the server fetch.
						LoadDatas(SearchedList);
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
			};
			// Clearing the search box reloads the full list from the server using the current
			// filters.
			txtSearch.AfterTextChanged += (a, b) =>
			{
				if (string.IsNullOrEmpty(txtSearch.Text))
				{
					LoadDatas();
				}
			};

			Load = LoadDatas;
		}
		
		#region LoadFunctions

		/// <summary>
		/// A null or empty listModel triggers a fetch with the current filters, and the result is
		/// stored in list after sorting by CreatedDate descending. A non-empty listModel is shown
		/// as given. Failures are reported, and the loading indicator is always closed.
		/// </summary>
		private async void LoadDatas(List<ServiceDocumentListModel> listModel = null)
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				List<ServiceDocumentListModel> shownList;

				using (var businessLogic = new HotelMobileBusinessLogic())
				{
					if (listModel != null && listModel.Count > 0)
					{
						shownList = listModel;
					}
					else
					{
						list = await businessLogic.GetRoomServiceListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId);
						list = list.OrderByDescending(a => a.CreatedDate).ToList();
						shownList = list;
					}
				}

				adapter = new ServiceDocumentAdapter(this, shownList);
				lvItems.Adapter = adapter;
				adapter.NotifyDataSetChanged();

				// The listener is attached again because a new adapter is created on every load.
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

		private void EditRow(ServiceDocumentListModel model)
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				// The detail screen receives the document's DocumentPkId under the key "PkId".
				var dic = new Dictionary<string, object>() 
					{ 
						{ "PkId", model.DocumentPkId} 
					};
				
				ActivityUtils.StartActivity(typeof(RoomServiceDocumentActivity), this, dic);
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

		private void DeleteRow(ServiceDocumentListModel model)
		{
			
		}


		#endregion

		#region Adapter

		public void OnButtonClickListener(ItemClickEventArgs e)
		{
			// Clicks on anything other than a ServiceDocumentListModel, and unknown event types,
			// are ignored.
			var model = e.SelectedObject as ServiceDocumentListModel;

			if (model == null)
			{
				return;
			}
			switch (e.EventType)
			{
				case "Edit":
					EditRow(model);
					break;

				case "Delete":
					DeleteRow(model);
					break;

				default:
					break;
			}
		}
		#endregion
	}
}
