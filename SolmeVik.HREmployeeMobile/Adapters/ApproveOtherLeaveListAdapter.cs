/*
 * Shows employee requests as rows in an Android list view. Each row gets the employee's name,
 * position, description, reason, time span and a coloured dot for the posting state. The
 * constructor copies the caller's list, and Count, the indexer and GetView all read that copy.
 * GetView turns the stored reason code into a display name by matching it against the "Reason"
 * constant list from ApplicationUtils. GetView also reuses recycled row views when the list offers
 * them.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class ApproveOtherLeaveListAdapter : BaseAdapter<EmployeeRequest>
    {
        private List<EmployeeRequest> items;
        private readonly Activity _context;
        public ApproveOtherLeaveListAdapter(Activity context, List<EmployeeRequest> employeeRequests) 
        {
            // ToList makes a private copy, so later changes to the caller's list do not show until
            // a new adapter is built.
            items = employeeRequests.ToList();
            _context = context;
        }
        /// <summary>
        /// The row's position doubles as its id, so ids are only stable while the list keeps its
        /// order.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The reason list is fetched again on every GetView call, which happens each time a
            // row scrolls into view.
            var reasons = SolmeVik.FENVOTRO.Application.ApplicationUtils.GetConstant("Reason");
            // A recycled row from the list view is refilled in place; a new row is inflated only
            // when none is offered.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.reques_and_approve_row,
               null);

            var employeeRequest = items[position];

            var descRow = view.FindViewById<TableRow>(Resource.Id.descRow);
            var positionRow = view.FindViewById<TableRow>(Resource.Id.positionRow);

            var description = view.FindViewById<SmartTextView>(Resource.Id.descriptionText);
            var employeeName = view.FindViewById<SmartTextView>(Resource.Id.employeeNameText);
            var position_ = view.FindViewById<SmartTextView>(Resource.Id.positionText);
            var reason = view.FindViewById<SmartTextView>(Resource.Id.reasonText);
            var countTime = view.FindViewById<SmartTextView>(Resource.Id.totalTimeText);
            var fromDate = view.FindViewById<SmartTextView>(Resource.Id.fromDateText);
            var toDate = view.FindViewById<SmartTextView>(Resource.Id.toDateText);
            var rightDot = view.FindViewById<LinearLayout>(Resource.Id.rightDotLinearLayout);

            // All three parts are set visible each time, so a recycled row never keeps a hidden
            // state from an earlier use.
            rightDot.Visibility = ViewStates.Visible;
            descRow.Visibility = ViewStates.Visible;
            positionRow.Visibility = ViewStates.Visible;


            // The first constant whose Value equals the request's reason string supplies the
            // label; with no match, val is null and the reason text is set to null.
            var val = reasons.Where(a => a.Value == employeeRequest.ReasonTypeString).FirstOrDefault();
            employeeName.Text = employeeRequest.EmployeeName;
            position_.Text = employeeRequest.PositionName;
            description.Text = employeeRequest.Description;
            reason.Text = val?.Name;
            // When ReasonPkId is 10, both the total time and the end date show " - " instead of
            // the request's values.
            countTime.Text = employeeRequest.ReasonPkId == 10 ? " - " : employeeRequest.TotalTime;
            fromDate.Text = employeeRequest.BeginDateTime;
            toDate.Text = employeeRequest.ReasonPkId == 10 ? " - " : employeeRequest.EndDateTime;

            // Only the exact string "Y" gives a green dot; any other value, including null or
            // lower-case "y", gives orange.
            if (employeeRequest.IsPosted == "Y")
            {
                rightDot.SetBackgroundColor(Color.Green);
            }
            else
            {
                rightDot.SetBackgroundColor(Color.Orange);
            }


            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeRequest this[int position]
        {
            get { return items[position]; }
        }

        public Filter Filter { get; private set; }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
