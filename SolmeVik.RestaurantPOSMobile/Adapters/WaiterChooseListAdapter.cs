/*
 * Binds a waiter row: it reads the item at a position as a RestaurantUserView and writes its Name
 * and Id into two text views, looked up by id name in the row view.
 */
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.Entity;
using Android.Views;
using SolmeVik.RestaurantPOS;
using Android.Widget;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class WaiterChooseListAdapter<T> : BaseRowAdapter<T>
    {
        public WaiterChooseListAdapter(Android.Content.Context context, List<T> connectionInfos, System.Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }
        public override string LayoutName
        {
            get { return "waiter_row"; }
        }

        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            TextView txtName = ResourcesUtils.FindViewById<TextView>(convertView, "txtName");
            TextView txtId = ResourcesUtils.FindViewById<TextView>(convertView, "txtId");
            // Items must be RestaurantUserView instances, because for any other type the cast
            // yields null and setting the name throws.
            var row = Datasource[position] as RestaurantUserView;
            txtName.Text = row.Name;
            txtId.Text = row.Id;
        }

        public T GetRow(int posotion)
        {
            return Datasource[posotion];
        }
    }
}
