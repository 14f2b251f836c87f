/*
 * Shows room types in a list built on the generic info-list base. The constructor sets the model
 * names and the search filter template. The adapter fills each row from the info_roomtype_row
 * layout with Id, Name and Description, and marks clicked rows with a different background.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile
{
	[Activity(Label = "Өрөөний төрлийн жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	public class RoomTypeListActivity : BaseInfoListViewActivity<RoomType>
	{
		public RoomTypeListActivity() : base()
		{
			ActivityId = "RoomTypeList";
			ListModelName = "RoomType";
			ModelName = "RoomType";

			// The {0} placeholder appears twice so one search term is tested against both Id and
			// Name. The term "DLX" becomes "(Id LIKE N'%DLX%' OR Name LIKE N'%DLX%')".
			SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
		}

		/// <summary>
		/// Ag ListView-ын Adapter-ийг заана.
		/// </summary>
		protected override InfoListViewAdapter<RoomType> GetInfoListViewAdapter(List<RoomType> list)
		{
			// The adapter is given null as its dismiss action.
			return new InfoRoomTypeListViewAdapter(this, list, null);
		}
	}

	/// <summary>
	/// Info/roomtype list
	/// </summary>
	public class InfoRoomTypeListViewAdapter : InfoListViewAdapter<RoomType>
	{
		public InfoRoomTypeListViewAdapter(Context context, List<RoomType> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
		}

		public override string LayoutName
		{
			get
			{
				return "info_roomtype_row";
			}
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			base.InitilizeControls(position, convertView, parent);

			// Views are looked up by name, and each one is filled only if found, so the row layout
			// may leave out any of them.
			LinearLayout linearLayout = convertView.FindViewById<LinearLayout>("linearLayout");
			SmartTextView txtId = convertView.FindViewById<SmartTextView>("txtId");
			SmartTextView txtName = convertView.FindViewById<SmartTextView>("txtName");
			SmartTextView txtDescription = convertView.FindViewById<SmartTextView>("txtDescription");			

			var model = Datasource[position];
			

			if (txtId != null)
			{
				txtId.Text = model.Id;
			}

			if (txtName != null)
			{
				txtName.Text = model.Name;
			}
			
			if (txtDescription != null)
			{
				txtDescription.Text = model.Description;
			}

			if (linearLayout != null)
			{
				// The background depends on the model's IsClicked flag, and a touch listener
				// tagged "ViewClick" is attached with the row position.
				linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, model.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
				AddTouchListener(linearLayout, "ViewClick", position);
			}
		}
	}
}
