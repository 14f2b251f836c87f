/*
 * Binds a list of DepartmentTagModel items to department_tags rows, with the department name in
 * one text view and its count in the other. GetView reuses the recycled row when one is passed in
 * and inflates a new one otherwise.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    internal class DepartmentTagModelAdapter : BaseAdapter<DepartmentTagModel>
    {
        private List<DepartmentTagModel> items;
        private Activity context;
        /// <summary>
        /// Static, so it holds the last row returned by GetView across every adapter instance.
        /// </summary>
        public static View view;
        public DepartmentTagModelAdapter(Activity context, List<DepartmentTagModel> items)
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            // Each row's id is its position, so ids shift whenever the list changes.
            return position;
        }
        public override DepartmentTagModel this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DepartmentTagModel item = items[position];
            view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.department_tags, null);
            }
            view.FindViewById<TextView>(Resource.Id.txtDepartment).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.txtCount).Text = item.DepartmentCount.ToString();
            return view;
        }
    }
}
