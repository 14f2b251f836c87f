/*
 * Shows meetings as list rows: description, document number and date, begin and end times,
 * attendee count and status. The rows come from a private copy of the list passed to the
 * constructor. GetView reuses recycled row views whenever the list view supplies them.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.Controls;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class MeetingListAdapter : BaseAdapter<MeetingListModel>
    {
        private List<MeetingListModel> items;
        private readonly Activity _context;

        public MeetingListAdapter(Activity context, List<MeetingListModel> meetingList)
        {
            // The list is copied, so the adapter is not affected by later changes to the caller's
            // list.
            items = meetingList.ToList();
            _context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new meeting row is inflated only when there is no recycled view to refill.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.meeting_row, null);
            var meeting = items[position];

            var docDesc = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentDescText);
            var docNumber = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentNumberText);
            var docDate = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentDateText);
            var beginTime = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentBeginDateText);
            var endTime = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentEndDateText);
            var empCount = view.FindViewById<SmartTextView>(Resource.Id.meetingDocumentEmployeeCountText);
            var status = view.FindViewById<SmartTextView>(Resource.Id.meetingStatusTypeText);

            docDesc.Text = meeting.DocumentDesc;
            docNumber.Text = meeting.DocumentNumber;
            // The document date is formatted as year/month/day with slashes.
            docDate.Text = meeting.DocumentDate.ToString("yyyy/MM/dd"); 
            beginTime.Text = meeting.BeginTime;
            endTime.Text = meeting.EndTime;
            // The "#0" format prints the count with no decimals and at least one digit, so 0 shows
            // as "0".
            empCount.Text = meeting.EmployeeCount.ToString("#0");
            status.Text = meeting.MeetingStatusStr;
            return view;
        }

        /// <summary>
        /// Count and the indexer both read the copied list, so positions match what GetView shows.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override MeetingListModel this[int position]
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
