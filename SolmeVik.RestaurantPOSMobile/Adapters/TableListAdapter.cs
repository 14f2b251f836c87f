/*
 * Binds a table row: it reads the item at a position as a TableView, shows its Name and picks one
 * of three table icons from its state.
 */
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.Entity;
using Android.Views;
using SolmeVik.RestaurantPOS;
using Android.Widget;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class TableListAdapter<T> : BaseRowAdapter<T>
    {
        public TableListAdapter(Android.Content.Context context, List<T> connectionInfos, System.Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }
        public override string LayoutName
        {
            get { return "table_list_row"; }
        }

        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            TextView txtName = ResourcesUtils.FindViewById<TextView>(convertView, "txtName");
            ImageView imgTable = ResourcesUtils.FindViewById<ImageView>(convertView, "imgTable");
            var row = Datasource[position] as TableView;
            txtName.Text = row.Name;
            // HasDocument is tested first, so a table with a document shows filled_table even when
            // ActiveStatus is YES. serving_table needs YES and no document, and any other case
            // gets the plain table icon.
            if (row.HasDocument)
                imgTable.SetImageResource(Resource.Drawable.filled_table);
            else if (row.ActiveStatus == EntityStatus.YES)
                imgTable.SetImageResource(Resource.Drawable.serving_table);
            else
                imgTable.SetImageResource(Resource.Drawable.table);
        }

        /// <summary>
        /// Returns the item as T, without the TableView cast used when binding.
        /// </summary>
        public T GetRow(int posotion)
        {
            return Datasource[posotion];
        }
    }
}
