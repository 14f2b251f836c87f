/*
 * Binds a list of employee leave requests to list rows for an approval screen. The constructor
 * copies the given list. ListView then asks Count and GetView for each visible position. GetView
 * inflates or reuses a row, fills its labels from the item at that position and colours a status
 * strip by the posted flag.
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
    public class ApproveLeaveListAdapter : BaseAdapter<EmployeeLeave>
    {
        #region Data members

        private List<EmployeeLeave> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public ApproveLeaveListAdapter(Activity context, List<EmployeeLeave> employeeLeaves)
        {
            // ToList makes a private copy, so later edits to the caller's list are not seen here;
            // a null argument throws from ToList.
            items = employeeLeaves.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            // The id is simply the row position, so it does not follow an item if the list is
            // reordered or replaced.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is a row ListView hands back for reuse; a new row is inflated only when
            // it is null.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowApproveLeaveList, null);
            var employeeLeave = items[position];
            var tableRowBegin = view.FindViewById<TableRow>(Resource.Id.tableRowBegin);
            var tableRowEnd = view.FindViewById<TableRow>(Resource.Id.tableRowEnd);
            var lblDescription = view.FindViewById<SmartTextView>(Resource.Id.lblDescription);
            var lblEmployeeName = view.FindViewById<SmartTextView>(Resource.Id.lblEmployeeName);
            var lblPositionName = view.FindViewById<SmartTextView>(Resource.Id.lblEmployeePositionName);
            var lblStatusName = view.FindViewById<SmartTextView>(Resource.Id.lblStatus);
            var lblTotalTime = view.FindViewById<SmartTextView>(Resource.Id.lblTotalTime);
            var lblBeginDate = view.FindViewById<SmartTextView>(Resource.Id.lblBeginDate);
            var lblEndDate = view.FindViewById<SmartTextView>(Resource.Id.lblEndDate);
            var lytStatusFlag = view.FindViewById<LinearLayout>(Resource.Id.lytStatus);
            // These three are set Visible on every bind instead of relying on the state a reused
            // row was left in.
            lytStatusFlag.Visibility = ViewStates.Visible;
            tableRowBegin.Visibility = ViewStates.Visible;
            tableRowEnd.Visibility = ViewStates.Visible;
            lblEmployeeName.Text = employeeLeave.EmployeeName;
            lblPositionName.Text = employeeLeave.PositionName;
            lblDescription.Text = employeeLeave.Description;
            lblStatusName.Text = employeeLeave.LeaveSalaryStatusName;
            lblTotalTime.Text = employeeLeave.TotalTime;
            lblBeginDate.Text = employeeLeave.BeginDateTime;
            lblEndDate.Text = employeeLeave.EndDateTime;
            // Only the exact string "Y" counts as posted and gives green; any other value,
            // including null or "y", gives orange.
            if (employeeLeave.IsPosted == "Y")
            {
                lytStatusFlag.SetBackgroundColor(Android.Graphics.Color.Green);
            }
            else
            {
                lytStatusFlag.SetBackgroundColor(Android.Graphics.Color.Orange);
            }
            return view;
        }

        #endregion

        #region Overrided Members

        public override int Count
        {
            // ListView asks for this many rows; an empty list shows none.
            get { return items.Count; }
        }

        public override EmployeeLeave this[int position]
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
