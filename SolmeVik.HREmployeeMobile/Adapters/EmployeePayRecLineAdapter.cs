/*
 * Shows one row per pay/receivable account with its name, beginning balance, debit, credit and
 * ending balance. Every amount is printed with two decimals and thousands grouping. Debit and
 * credit are drawn in dark blue and underlined, which sets them apart from the balances.
 */
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeePayRecLineAdapter : BaseAdapter<EmployeePayRecLineModel>
    {
        #region Data members

        private List<EmployeePayRecLineModel> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public EmployeePayRecLineAdapter(Activity context, List<EmployeePayRecLineModel> employeePayRecLines)
        {
            // ToList keeps a private copy, so edits to the caller's list are not seen; a null
            // argument throws.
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
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ListRowAccountRecordList, null);
            var employeePayRecLineModel = items[position];
            var lblAccountName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblAccountName);
            var lblBegBal = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblBegBal);
            var lblDebetAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblCurrentAmount);
            var lblCreditAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblDecisionType);
            var lblEndAmount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblAndSymbol);
            lblAccountName.Text = employeePayRecLineModel.AccountName;
            // A BegBal of 1500 shows "1,500.00"; group and decimal separators follow the current
            // culture.
            lblBegBal.Text = employeePayRecLineModel.BegBal.ToString("###,##0.00");
            lblDebetAmount.Text = employeePayRecLineModel.DebitAmt.ToString("###,##0.00");
            lblDebetAmount.SetTextColor(Android.Graphics.Color.DarkBlue);
            // OR-ing the underline flag is idempotent, so binding a reused row again leaves its
            // look unchanged.
            lblDebetAmount.PaintFlags |= PaintFlags.UnderlineText;
            lblCreditAmount.PaintFlags |= PaintFlags.UnderlineText;
            lblCreditAmount.SetTextColor(Android.Graphics.Color.DarkBlue);
            lblCreditAmount.Text = employeePayRecLineModel.CreditAmt.ToString("###,##0.00");
            // The ending column shows EndBal, whereas the account-line adapter shows EndAmt.
            lblEndAmount.Text = employeePayRecLineModel.EndBal.ToString("###,##0.00");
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
