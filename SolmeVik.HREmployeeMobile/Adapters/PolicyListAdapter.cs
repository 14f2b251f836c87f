/*
 * Lists policy files by name, numbering rows from 1 in display order.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class PolicyListAdapter: BaseAdapter<FileDesign>
    {
        #region Data members

        private List<FileDesign> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public PolicyListAdapter(Activity context, List<FileDesign> fileDesigns)
        {
            // ToList keeps a private copy; a null argument throws.
            items = fileDesigns.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            // The id is the row position, not a value from the file entry.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated only when ListView has none to reuse.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowPolicyList, null);
            var policy = items[position];
            var lblNumber = view.FindViewById<TextView>(Resource.Id.lblNumber);
            var lblPolicyName = view.FindViewById<TextView>(Resource.Id.lblName);
            // Position 0 shows "1" and position 4 shows "5"; the number comes only from the row's
            // place in the list.
            lblNumber.Text = (position+1).ToString();
            lblPolicyName.Text = policy.Name;
            return view;
        }

        #endregion

        #region Overrided Members

        public override int Count
        {
            get { return items.Count; }
        }

        public override FileDesign this[int position]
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
