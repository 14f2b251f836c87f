/*
 * Binds a list of employees to rows showing a photo, name, position and contact, and filters them
 * by text. Current rows are held in items. The nested filter stores the first list it sees in
 * originalData and matches the search text against that stored list. PublishResults then swaps the
 * matches into items and refreshes the list. Results pass between the two filter steps as Java
 * objects, so each employee is converted to Java and back.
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
    public class EmployeeListAdapter : BaseAdapter<Employees>, IFilterable
    {
        /// <summary>
        /// This stays null until the first filtering. After that it keeps the unfiltered list, so
        /// each search starts from all employees and not from the previous matches.
        /// </summary>
        private List<Employees> originalData = null;
        private List<Employees> items;
        Activity _context;
        public EmployeeListAdapter(Activity context, List<Employees> employees)
        {
            // ToList copies the caller's list, so later changes to that list do not change the
            // rows.
            this.items = employees.ToList();
            _context = context;
            Filter = new EmployeeFilter(this); // create an instance of the custom filter class
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused, and the row layout is inflated only when none is given.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_list_item, null);
            var item = items[position];
            var imageView = view.FindViewById<ImageView>(Resource.Id.imgEmployee);
            var txtEmployeeName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtEmployeeName);
            var txtPosition = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPosition);
            var txtPhone = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPhone);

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
            get { return items.Count; }
        }

        public override Employees this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
        private class EmployeeFilter : Filter
        {
            private readonly EmployeeListAdapter _adapter;

            public EmployeeFilter(EmployeeListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var results = new FilterResults();
                var filteredEmployees = new List<Employees>();

                if (_adapter.originalData == null)
                {
                    // This stores the same list reference. It stays the full list because
                    // PublishResults later assigns a new list to items instead of changing this
                    // one.
                    _adapter.originalData = _adapter.items; //saving original data
                }

                // A null constraint returns results with no values. PublishResults treats that as
                // a request to restore the full list.
                if (constraint == null)
                {
                    return results;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Matching is a lower-cased substring test on name, position or contact, so
                    // "ana" matches "Dana". An empty text matches every employee.
                    var filter = constraint.ToString().ToLower();
                    filteredEmployees.AddRange(_adapter.originalData.Where(employee => employee.EmployeeName.ToLower().Contains(filter)
                    || employee.PositionName.ToLower().Contains(filter) || employee.Contact.ToLower().Contains(filter)));
                }

                results.Values = FromArray(filteredEmployees.Select(r => r.ToJavaObject()).ToArray());
                results.Count = filteredEmployees.Count;

                constraint.Dispose();

                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // Null values come from a null constraint and restore originalData. If no list has
                // been stored yet, the current items are kept.
                if (results.Values == null)
                    _adapter.items = _adapter.originalData ?? _adapter.items;
                else
                    using (var value = results.Values)
                        _adapter.items = value.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<Entity.Employees>()).ToList();

                _adapter.NotifyDataSetChanged();

                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
