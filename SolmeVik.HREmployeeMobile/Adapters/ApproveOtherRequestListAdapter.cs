/*
 * Binds a list of employee "other" requests to list rows for an approval screen. GetView inflates
 * or reuses a row and hides the status caption and value. It forces the begin and date rows
 * visible, then fills name, position, description and a formatted date from the item at the row's
 * position.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class ApproveOtherRequestListAdapter : BaseAdapter<EmployeeOtherRequest>
    {
        #region Data members

        private List<EmployeeOtherRequest> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public ApproveOtherRequestListAdapter(Activity context, List<EmployeeOtherRequest> employeeOthers)
        {
            // ToList copies the caller's list, so the rows change only when a new adapter is
            // built; a null argument throws.
            items = employeeOthers.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated only when ListView has no row to reuse.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowApproveOtherList, null);
            var employeeOther = items[position];
            var lblDescription = view.FindViewById<SmartTextView>(Resource.Id.lblDescription);
            var lblDate = view.FindViewById<SmartTextView>(Resource.Id.lblDate);
            var lblStatusCaption = view.FindViewById<SmartTextView>(Resource.Id.lblStatusCaption);
            var lblEmployeeName = view.FindViewById<SmartTextView>(Resource.Id.lblEmployeeName);
            var lblStatusName = view.FindViewById<SmartTextView>(Resource.Id.lblStatusName);
            var lblPositionName = view.FindViewById<SmartTextView>(Resource.Id.lblPositionName);
            var tableRowDate = view.FindViewById<TableRow>(Resource.Id.tableRowDate);
            var tableRowBegin = view.FindViewById<TableRow>(Resource.Id.tableRowBegin);
            // Both status labels are hidden on every bind, so this list never shows a status even
            // if the layout defines one.
            lblStatusCaption.Visibility = ViewStates.Gone;
            lblStatusName.Visibility = ViewStates.Gone;
            tableRowBegin.Visibility = ViewStates.Visible;
            tableRowDate.Visibility = ViewStates.Visible;
            lblEmployeeName.Text = employeeOther.EmployeeName;
            lblPositionName.Text = employeeOther.PositionName;
            lblDescription.Text = employeeOther.Description;
            // In a .NET custom format "/" is the culture's date separator, so this prints year,
            // two-digit month and two-digit day joined by that separator.
            lblDate.Text = employeeOther.Date.ToString("yyyy/MM/dd");
            return view;
        }

        #endregion

        #region Overrided Members

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeOtherRequest this[int position]
        {
            // A position outside 0..Count-1 throws from List indexing.
            get { return items[position]; }
        }

        #endregion

        #region Properties

        public Filter Filter { get; private set; }

        #endregion

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
