/*
 * Shows an employee's assets as list rows, one per asset record, and filters them by a search
 * text. GetView copies nine fields of the model into text views, formatting the serve date and the
 * numbers as text. AssetFilter saves the first full list and matches searches against it in the
 * background. PublishResults replaces the shown rows and refreshes the list, so each new search
 * covers every asset and not only the previous matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile
{
    public class EmployeeAssetListAdapter : BaseAdapter<EmployeeAssetModel>, IFilterable
    {
        /// <summary>
        /// Full asset list, kept from the first filtering call on; null before it.
        /// </summary>
        private List<EmployeeAssetModel> originalData;

        /// <summary>
        /// Rows on screen; a filter result replaces it.
        /// </summary>
        private List<EmployeeAssetModel> items;
        private readonly Activity _context;

        /// <summary>
        /// Ids are positions in the current, possibly filtered, list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public EmployeeAssetListAdapter(Activity context, List<EmployeeAssetModel> assets) 
        {
            // The adapter keeps its own list, built by ToList, separate from the caller's.
            items = assets.ToList();
            _context = context;
            Filter = new AssetFilter(this);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view keeps its layout and only gets new texts.
            View view      = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.item_employeeassets, null);
            var  directory = items[position];

            var txtAssetTypeName   = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_assetTypeName);
            var txtAssetTypeCode   = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_assettypeId);
            var txtAssetCode       = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_assetCode);
            var txtWarehouseName      = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_warehouseName);
            var txtMeasureId    = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_measureId);
            var txtServeDate    = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.tx_serveDate);
            var txtUsageYear    = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.tx_usageYear);
            var txtUsageNorm    = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.tx_usageNorm);
            var txtQty    = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.tx_quantity);

            txtAssetTypeName.Text  = directory.AssetTypeName;
            txtAssetTypeCode.Text  = directory.AssetTypeId;
            txtAssetCode.Text      = directory.AssetId;
            txtWarehouseName.Text = directory.WarehouseName;
            txtMeasureId.Text   = directory.MeasureId;
            // A null serve date gives null text. In the custom format the slash is the current
            // culture's date separator, so the output is year, month and day in that order, with
            // two-digit month and day.
            txtServeDate.Text   = directory.ServeDate?.ToString("yyyy/MM/dd");
            txtUsageYear.Text   = directory.UsageYear.ToString();
            txtUsageNorm.Text = directory.UsageNorm.ToString();
            // Quantity is already text in the model and is shown unchanged.
            txtQty.Text = directory.Quantity;
            return view;
        }

        public override int Count => items.Count;

        public override EmployeeAssetModel this[int position] => items[position];

        public Filter Filter { get; private set; }

        private class AssetFilter : Android.Widget.Filter
        {
            private readonly EmployeeAssetListAdapter _adapter;

            public AssetFilter(EmployeeAssetListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var results              = new FilterResults();
                var filteredHolidayCalendarModels = new List<EmployeeAssetModel>();
                // The first filter call saves the current list as the full set; since items gets a
                // new list on every publish, originalData keeps the full set.
                if (_adapter.originalData == null)
                {
                    _adapter.originalData = _adapter.items;
                }

                // No search text: every saved asset comes back, and the early return skips the
                // dispose at the end.
                if (constraint == null)
                {
                    results.Values = Java.Lang.Object.FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    results.Count  = _adapter.originalData.Count;
                    return results;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // The search is lower-cased, and so is each field, so case is ignored.
                    var filterString = constraint.ToString().ToLower();
                    // An asset is kept when its type name, warehouse name or asset id contains the
                    // text, e.g. "tool" keeps a row with type name "Toolkit". The three fields
                    // must be non-null, because ToLower is called on each.
                    filteredHolidayCalendarModels.AddRange(_adapter.originalData.Where(asset => asset.AssetTypeName.ToLower().Contains(filterString) || asset.WarehouseName.ToLower().Contains(filterString) || asset.AssetId.ToLower().Contains(filterString)));
                }

                // FilterResults can hold only Java objects, so each model is converted before
                // being passed on.
                results.Values = Java.Lang.Object.FromArray(filteredHolidayCalendarModels.Select(r => r.ToJavaObject()).ToArray());
                results.Count  = filteredHolidayCalendarModels.Count;
                constraint.Dispose();
                return results;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // Called on the UI thread; the Java objects are turned back into models to form
                // the new shown list.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<EmployeeAssetModel>()).ToList();

                _adapter.NotifyDataSetChanged();
                constraint?.Dispose();
                results.Dispose();
            }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
