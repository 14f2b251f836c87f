/*
 * Binds team members to the same employee row layout and filters them by text, the same way the
 * employee list does. Current rows are held in _items. The nested filter stores the first list in
 * _originalData, matches against it, and PublishResults replaces _items and refreshes the list.
 * Unlike the employee adapter, a null constraint here returns the whole stored list, so
 * PublishResults always receives values to convert back from Java objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.HREmployeeMobile.Entity;
using Java.Lang;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
    public class TeamListAdapter : BaseAdapter<TeamModel>, IFilterable
    {
        /// <summary>
        /// This stays null until the first filtering, then holds the unfiltered team list that
        /// every search starts from.
        /// </summary>
        private List<TeamModel> _originalData = null;
        private List<TeamModel> _items;
        Activity _context;
        public TeamListAdapter(Activity context, List<TeamModel> teams)
        {
            // ToList copies the caller's list, so later changes to that list do not change the
            // rows.
            _items = teams.ToList();
            _context = context;
            Filter = new EmployeeFilter(this); // create an instance of the custom filter class
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when one is given; otherwise the employee row layout is
            // inflated.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_list_item, null);
            var item = _items[position];
            var imageView = view.FindViewById<ImageView>(Resource.Id.imgEmployee);
            var txtEmployeeName = view.FindViewById<TextView>(Resource.Id.txtEmployeeName);
            var txtPosition = view.FindViewById<TextView>(Resource.Id.txtPosition);
            var txtPhone = view.FindViewById<TextView>(Resource.Id.txtPhone);

            // A relative image path becomes an HTTP URL on the current application server and
            // port. Without a path the blank portrait is shown.
            if (item.ImageUrl != null)
            {
                string imageUrl = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                ApplicationController.CurrentConnectionInfo.ApplicationPort, item.ImageUrl);
                ImageService.Instance.LoadUrl(imageUrl).Into(imageView);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.PortraitBlank);
            }
            txtEmployeeName.Text = item.EmployeeName;
            txtPosition.Text = item.PositionName;
            txtPhone.Text = item.Contact;
            return view;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override TeamModel this[int position]
        {
            get { return _items[position]; }
        }
        public Filter Filter { get; private set; }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
        private class EmployeeFilter : Filter
        {
            private readonly TeamListAdapter _adapter;

            public EmployeeFilter(TeamListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var results = new FilterResults();
                var filteredEmployees = new List<TeamModel>();

                if (_adapter._originalData == null)
                {
                    // At this point it is the same reference as _items. It stays the full list
                    // because _items is later replaced by a new list.
                    _adapter._originalData = _adapter._items; //saving original data
                }

                // A null constraint yields every member, so 12 members give 12 results. This is
                // how clearing the search restores the list.
                if (constraint == null)
                {
                    results.Values = FromArray(_adapter._originalData.Select(r => r.ToJavaObject()).ToArray());
                    results.Count = _adapter._originalData.Count;
                    return results;
                }

                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Matching is a lower-cased substring test on name, position or contact, and
                    // an empty text keeps everyone.
                    var filter = constraint.ToString().ToLower();
                    filteredEmployees.AddRange(_adapter._originalData.Where(employee => employee.EmployeeName.ToLower().Contains(filter)
                    || employee.PositionName.ToLower().Contains(filter) || employee.Contact.ToLower().Contains(filter)));
                }

                results.Values = FromArray(filteredEmployees.Select(r => r.ToJavaObject()).ToArray());
                results.Count = filteredEmployees.Count;

                constraint.Dispose();

                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // Results are converted from Java objects into a new list, and the Java list is
                // disposed afterwards.
                using (var value = results.Values)
                    _adapter._items = value.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<TeamModel>()).ToList();

                _adapter.NotifyDataSetChanged();

                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
