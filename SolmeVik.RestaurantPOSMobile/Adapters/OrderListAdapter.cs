/*
 * Binds order rows: each bind looks up eight SmartTextViews by id name in the row view, reads the
 * item at that position as an OrderHeader and writes its table, number, waiter, time, quantities,
 * total and order type into them. GetRow hands callers the raw item at a position.
 */
using System.Collections.Generic;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOS;
using Android.Widget;

namespace SolmeVik.RestaurantPOSMobile.Adapters
{
    public class OrderListAdapter<T> : BaseRowAdapter<T>
    {
        /// <summary>
        /// Passes the context, item list and dismiss action straight to BaseRowAdapter and adds no
        /// state of its own.
        /// </summary>
        public OrderListAdapter(Android.Content.Context context, List<T> connectionInfos, System.Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }
        public override string LayoutName
        {
            get { return "order_row"; }
        }

        /// <summary>
        /// Items must be OrderHeader instances, because for any other type the as-cast yields null
        /// and the first property read then throws.
        /// </summary>
        public override void InitilizeControls(int position, Android.Views.View convertView, ViewGroup parent)
        {
            SmartTextView txtTableName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTableName");
            SmartTextView txtDocumentDate = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDocumentDate");
            SmartTextView txtItemCount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemCount");
            SmartTextView txtGuestCount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtGuestCount");
            SmartTextView txtTotalAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtTotalAmount");
            SmartTextView txtDocumentNumber = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDocumentNumber");
            SmartTextView txtWaiterName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtWaiterName");
            SmartTextView txtOrderType = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtOrderType");

            var orderHeader = Datasource[position] as OrderHeader;
            txtTableName.Text = orderHeader.TableName;
            txtDocumentNumber.Text = $"№{orderHeader.DocumentNumber}";
            txtWaiterName.Text = orderHeader.WaiterName;
            txtDocumentDate.Text = orderHeader.TotalTime;
            // The #0 format always prints at least one digit and no decimals, so 0 shows as 0 and
            // 3 shows as 3.
            txtItemCount.Text = orderHeader.TotalItemQty.ToString("#0");
            txtGuestCount.Text = orderHeader.GuestQty.ToString("#0");
            // The amount is rounded to a whole number and grouped with the current culture's
            // separator, so 12345.6 shows as 12,346₮ where that separator is a comma.
            txtTotalAmount.Text = $"{orderHeader.TotalPayAmount:##,##0}₮";
            txtOrderType.Text = orderHeader.OrderTypeDesc;
        }

        public T GetRow(int posotion)
        {
            return Datasource[posotion];
        }
    }
}
