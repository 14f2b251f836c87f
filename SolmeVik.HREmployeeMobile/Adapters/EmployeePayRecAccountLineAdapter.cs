/*
 * Shows the transaction lines of one pay/receivable account: each row gets the line's description
 * with date and its debit, credit and ending amounts. The row layout's ids are reused under other
 * names: lblAccountName, lblCurrentAmount, lblDecisionType and lblAndSymbol hold the description,
 * debit, credit and end amount in that order.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeePayRecAccountLineAdapter : BaseAdapter<EmployeePayRecLineModel>
    {
        #region Data members

        private List<EmployeePayRecLineModel> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public EmployeePayRecAccountLineAdapter(Activity context, List<EmployeePayRecLineModel> employeePayRecLines)
        {
            // ToList keeps a private copy; a null argument throws.
            items = employeePayRecLines.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            // The id is the row position, not a value from the line.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowAccountLine, null);
            var employeePayRecLineModel = items[position];
            var lblDocumentDesc = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblAccountName);
            var lblDebetAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblCurrentAmount);
            var lblCreditAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblDecisionType);
            var lblEndAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblAndSymbol);
            lblDocumentDesc.Text = employeePayRecLineModel.DocumentDescAndDate;
            // "###,##0.00" groups thousands and always prints at least one integer digit and two
            // decimals: 1234.5 gives "1,234.50", 0 gives "0.00", -7 gives "-7.00", with separators
            // from the current culture.
            lblDebetAmount.Text = employeePayRecLineModel.DebitAmt.ToString("###,##0.00");
            lblCreditAmount.Text = employeePayRecLineModel.CreditAmt.ToString("###,##0.00");
            lblEndAmount.Text = employeePayRecLineModel.EndAmt.ToString("###,##0.00");
            return view;
        }

        #endregion

        #region Overrided Members

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeePayRecLineModel this[int position]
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
