/*
 * Fills list rows with supply items issued to an employee and lets the list be narrowed by a text
 * search. Count, the indexer and GetView read from items. The nested filter, created once in the
 * constructor, swaps items for a filtered copy. PerformFiltering searches the full list saved in
 * originalData and wraps the matches as Java objects for FilterResults. PublishResults unwraps
 * them into items and redraws the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Java.Lang;

using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile
{
	public class EmployeeSupplyListAdapter : BaseAdapter<EmployeeSupplyModel>, IFilterable
	{
		/// <summary>
		/// Captured from items on the first filter pass and not reassigned, so searches always run
		/// over the full set.
		/// </summary>
		private List<EmployeeSupplyModel> originalData;
		private List<EmployeeSupplyModel> items;
		readonly Activity _context;

		public Filter Filter { get; private set; }

		public EmployeeSupplyListAdapter(Activity context, List<EmployeeSupplyModel> assets)
		{
			// ToList makes the adapter's own list, separate from the caller's.
			items = assets.ToList();
			_context = context;
			// One filter instance serves the adapter for its whole life; it reads and writes the
			// adapter's private lists directly.
			Filter = new SupplyFilter(this);
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row view is reused, and all eight text fields are looked up again on
			// every call.
			View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employeeSupplyList, null);
			var item = items[position];
            Droid.Controls.SmartTextView txtItemId = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtItemId);
			Droid.Controls.SmartTextView txtSupplyItemId = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtSupplyItemId);
            Droid.Controls.SmartTextView txtItemName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtItemName);
            Droid.Controls.SmartTextView txtWarehouseName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtWarehouseName);
            Droid.Controls.SmartTextView txtBeginUsedDate = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtBeginUsedDate);
            Droid.Controls.SmartTextView txtMeasureName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtMeasureName);
            Droid.Controls.SmartTextView txtUsegeNorm = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtUsegeNorm);
            Droid.Controls.SmartTextView txtRemainingDays = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtRemainingDays);

            txtItemId.Text = item.ItemId;
            txtSupplyItemId.Text = item.SupplyItemId;
            txtItemName.Text = item.ItemName;
            txtWarehouseName.Text = item.WarehouseName;
            txtMeasureName.Text = item.MeasureName;
            // The slash in this format is replaced by the current culture's date separator.
            txtBeginUsedDate.Text = item.BeginUsedDate.ToString("yyyy/MM/dd");
            txtUsegeNorm.Text = item.UsageNorm.ToString();
            // The remaining-days field is filled from EndQty through Conversion.ToCurrencyString
            // with a second argument of 0.
            txtRemainingDays.Text = Conversion.ToCurrencyString(item.EndQty, 0);

            return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override EmployeeSupplyModel this[int position]
		{
			get { return items[position]; }
		}

		public override void NotifyDataSetChanged()
		{
			base.NotifyDataSetChanged();
		}

		private class SupplyFilter : Filter
		{
			private readonly EmployeeSupplyListAdapter _adapter;

			public SupplyFilter(EmployeeSupplyListAdapter adapter)
			{
				this._adapter = adapter;
			}

			protected override FilterResults PerformFiltering(ICharSequence constraint)
			{
				var returnObj = new FilterResults();
				var results = new List<EmployeeSupplyModel>();

				if (_adapter.originalData == null)
				{
					// The first call saves the constructor's full copy here. Later publishes
					// replace items but leave this list unchanged.
					_adapter.originalData = _adapter.items;
				}

				if (constraint == null)
				{
					// With no constraint, every original row is returned, which clears the search.
					returnObj.Values = FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
					returnObj.Count = _adapter.originalData.Count;
					return returnObj;
				}

				if (_adapter.originalData != null && _adapter.originalData.Any())
				{
					// Compare constraint to all names lowercased.
					// It they are contained they are added to results.
					string searchValue = constraint.ToString().ToLower();
					// A row is kept when its supply item id, item id or item name contains the
					// lowercased search text. For example, "bo" keeps an item named "Boots". An
					// empty search keeps every row.
					results.AddRange(
						_adapter.originalData.Where(
							asset => (asset.SupplyItemId.ToLower().Contains(searchValue)
                            || asset.ItemId.ToLower().Contains(searchValue) || asset.ItemName.ToLower().Contains(searchValue))));
				}

				// Nasty piece of .NET to Java wrapping, be careful with this!
				returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
				returnObj.Count = results.Count;

				// The constraint is disposed only on the non-null path, because the null path
				// returns earlier.
				constraint.Dispose();

				return returnObj;
			}

			protected override void PublishResults(ICharSequence constraint, FilterResults results)
			{
				// The Java array wrapper is disposed once its elements have been turned back into
				// a new list for items.
				using (var values = results.Values)
					_adapter.items = values.ToArray<Java.Lang.Object>()
						.Select(r => r.ToNetObject<EmployeeSupplyModel>()).ToList();

				// The list then reads Count again and rebuilds its rows from the filtered items.
				_adapter.NotifyDataSetChanged();

				// Don't do this and see GREF counts rising
				constraint?.Dispose();
				results.Dispose();
			}
		}
	}
}
