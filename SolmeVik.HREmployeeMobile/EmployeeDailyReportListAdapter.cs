/*
 * Shows an employee's daily reports as a plain list with no filter, each row giving the document
 * date and description. The list copied in the constructor is the only data source for Count, the
 * indexer and GetView.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Java.Lang;

namespace SolmeVik.HREmployeeMobile
{
    public class EmployeeDailyReportListAdapter : BaseAdapter<Entity.EmployeeDailyReport>
    {
        private List<Entity.EmployeeDailyReport> items;
        readonly Activity _context;

        public EmployeeDailyReportListAdapter(Activity context, List<Entity.EmployeeDailyReport> list)
        {
            // ToList copies the list, so the caller's later changes do not alter the rows shown.
            items = list.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row view is reused when offered, and its text fields are looked up again
            // on each call.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employeeDailyReportList, null);
            var item = items[position];
            Droid.Controls.SmartTextView txtDocumentDate = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtDocumentDate);
            Droid.Controls.SmartTextView txtDescription = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtDescription);
            // In a .NET custom format the slash is the current culture's date separator, so the
            // separator shown may not be a slash.
            txtDocumentDate.Text = item.DocumentDate.ToString("yyyy/MM/dd");
            txtDescription.Text = item.Description;
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override Entity.EmployeeDailyReport this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
