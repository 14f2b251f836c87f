/*
 * Lists multi-rater evaluation documents, showing each header's description and date under a
 * running row number taken from the row's position.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class MultiRaterDocumentListAdapter : BaseAdapter<MultiRaterEvaluationHeader>
    {
        #region Data members

        private List<MultiRaterEvaluationHeader> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public MultiRaterDocumentListAdapter(Activity context, List<MultiRaterEvaluationHeader> evaluationHeaders)
        {
            // ToList keeps a private copy; a null argument throws.
            items = evaluationHeaders.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            // The id is the row position, not a value from the header.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated only when ListView has none to reuse.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowMultiRaterDocumentList, null);
            var document = items[position];
            var lblDocumentNumber = view.FindViewById<TextView>(Resource.Id.lblNumber);
            var lblDocumentDesc = view.FindViewById<TextView>(Resource.Id.lblName);
            var lblDocumentDate = view.FindViewById<TextView>(Resource.Id.lblDocumentDate);
            // The number is the one-based row position, not a value from the header: position 0
            // shows "1", and numbers shift if the list order changes.
            lblDocumentNumber.Text = (position + 1).ToString();
            lblDocumentDesc.Text = document.DocumentDesc;
            // "/" in this format is the culture's date separator, so the output is year, month and
            // day joined by that separator.
            lblDocumentDate.Text = document.DocumentDate.ToString("yyyy/MM/dd");
            return view;
        }

        #endregion

        #region Overrided Members

        public override int Count
        {
            // An empty list shows no rows.
            get { return items.Count; }
        }

        public override MultiRaterEvaluationHeader this[int position]
        {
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
