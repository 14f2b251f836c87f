/*
 * Six list adapters, each naming its row layout through LayoutName and filling one row view in
 * InitilizeControls from Datasource[position]. The item price, balance, filter and sale payment
 * rows only display values, with the price row hiding its purchase price when a permission is
 * present. The bank payment row registers its amount field with a number keyboard and reports
 * edits as "TextChanged" events. The sale line row reports quantity, discount and delete taps
 * through AddClickListener and lets one row at a time open its edit panel. Binding errors are
 * shown with UserInterfaceUtils.ShowError rather than thrown.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.RetailMobile
{
    public class ItemDetailPriceAdapter : BaseListRowAdapter<ItemPriceModel>
    {
        #region Override properties

        public override string LayoutName => "item_detail_price_row";

        #endregion

        public ItemDetailPriceAdapter(Context context, List<ItemPriceModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtItemPriceChannel = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemPriceChannel");
                var txtPriceDate = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPriceDate");
                var txtPurchasePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPurchasePrice");
                var txtPrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPrice");
                var txtWholePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtWholePrice");

                var llPurchasePrice = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llPurchasePrice");

                var row = Datasource[position];

                // Channel shown as id and name joined by " - ", for example id 2 and name Retail
                // gives "2 - Retail".
                txtItemPriceChannel.Text = $"{row.PriceChannelId} - {row.PriceChannelName}";
                // Date shown as a four-digit year, month and day separated by slashes.
                txtPriceDate.Text = $"{row.PriceDate.ToString("yyyy/MM/dd")}";
                txtPrice.Text = $"{Tools.AmountToText(row.Price)}";
                // WholePrice and WholeQty are each passed through AmountToText and joined by " /
                // ".
                txtWholePrice.Text = $"{Tools.AmountToText(row.WholePrice)} / {Tools.AmountToText(row.WholeQty)}";

                // With the ItemFilter / ShowOnlySalePrice permission the purchase price block is
                // hidden and its text is left unset; without it the block is shown and filled.
                if (ApplicationUtils.HasPermission("ItemFilter", "ShowOnlySalePrice"))
                {
                    llPurchasePrice.Visibility = ViewStates.Gone;
                }
                else
                {
                    llPurchasePrice.Visibility = ViewStates.Visible;
                    txtPurchasePrice.Text = $"{Tools.AmountToText(row.PurchasePrice)}";
                }
                // The background drawable is set on every bind, so reused row views always get the
                // same one.
                convertView.SetBackgroundResource(Resource.Drawable.RowListViewBackgroundCustom);
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }
    }

    public class ItemBalanceAdapter : BaseListRowAdapter<ItemBalanceModel>
    {
        #region Override properties

        public override string LayoutName => "item_balance_row";

        #endregion

        public ItemBalanceAdapter(Context context, List<ItemBalanceModel> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtWarehouse = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtWarehouse");
                var txtOnHand = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtOnHand");

                var row = Datasource[position];

                txtWarehouse.Text = $"{row.WarehouseId} - {row.WarehouseName}";
                txtOnHand.Text = $"{Tools.QtyToText(row.OnHand)}";

                // Only a negative on-hand quantity turns the text red.
                if (row.OnHand < decimal.Zero)
                    txtOnHand.SetTextColor(Color.Red);

                convertView.SetBackgroundResource(Resource.Drawable.RowListViewBackgroundCustom);
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }
    }

    public class ItemFilterAdapter : BaseListRowAdapter<ItemFilterModel>
    {
        #region Override properties

        public override string LayoutName => "item_filter_row";

        #endregion

        public ItemFilterAdapter(Context context, List<ItemFilterModel> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtName");
                var txtItemCount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemCount");

                var row = Datasource[position];

                txtName.Text = $"{row.Id} - {row.Name}";
                // ItemCount is shown through plain ToString, without the Tools quantity
                // formatting.
                txtItemCount.Text = row.ItemCount.ToString();

                convertView.SetBackgroundResource(Resource.Drawable.RowListViewBackgroundCustom);
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }
    }

    public class BankPaymentAdapter : BaseListRowAdapter<BankPaymentModel>
    {
        /// <summary>
        /// Number keyboard supplied by the caller; each bound amount field is registered with it.
        /// </summary>
        SmartNumberKeyboard keyboard;

        #region Override Properties

        public override string LayoutName => "bank_payment_row";

        #endregion

        public BankPaymentAdapter(Context context, List<BankPaymentModel> listModels, SmartNumberKeyboard bankKeyboard, Action dismiss)
            : base(context, listModels, dismiss)
        {
            keyboard = bankKeyboard;
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                // Raised before binding so that setting etBankAmount.Text below does not report a
                // user edit when a recycled view already carries the text listener; the finally
                // block clears it again, even after an error.
                ActionInProgress = true;
                base.InitilizeControls(position, convertView, parent);
                var txtBankName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBankName");
                var etBankAmount = ResourcesUtils.FindViewById<SmartEditText>(convertView, "etBankAmount");

                // Registration happens on every bind, so a reused row view is registered again for
                // its new item.
                keyboard.AddEditText(etBankAmount, true);

                var row = Datasource[position];

                txtBankName.Text = row.BankName;
                etBankAmount.Text = Tools.AmountToTextWithoutZero(row.Amount);

                // Attached after the text is set, so the initial value is not reported; later
                // edits reach the listener as "TextChanged" with this row's item and position.
                AddAfterTextChangedListener(etBankAmount, "TextChanged", position);
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
            finally
            {
                ActionInProgress = false;
            }
        }
    }

    public class SalePaymentAdapter : BaseListRowAdapter<SalePaymentLine>
    {
        #region Override Properties

        public override string LayoutName => "sale_payment_row";

        #endregion

        public SalePaymentAdapter(Context context, List<SalePaymentLine> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtPaymentName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPaymentName");
                var txtPaymentAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPaymentAmount");

                var row = Datasource[position];

                txtPaymentName.Text = $"{row.Name}";
                // Value is shown in its default string form, unlike the other adapters' amounts,
                // which go through Tools.
                txtPaymentAmount.Text = $"{row.Value}";
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }
    }

    public class SaleItemAdapter : BaseListRowAdapter<SaleLine>
    {
        /// <summary>
        /// Static, so it is shared by every SaleItemAdapter instance and row; it holds the edit
        /// panel that is currently open.
        /// </summary>
        private static LinearLayout OldllBtn;
        #region Override properties

        public override string LayoutName => "sale_line_row";

        #endregion

        public SaleItemAdapter(Context context, List<SaleLine> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                var llDocumentRow = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llDocumentRow");
                var llEditLabel = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llEditLabel");
                var txtItem = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItem");
                var txtItemQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemQty");
                var txtPrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPrice");
                var txtAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtAmount");
                var txtDiscountAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDiscountAmount");
                var ibQtyPlus = ResourcesUtils.FindViewById<ImageButton>(convertView, "ibQtyPlus");
                var ibQtyMinus = ResourcesUtils.FindViewById<ImageButton>(convertView, "ibQtyMinus");
                var btDelete = ResourcesUtils.FindViewById<SmartButton>(convertView, "btDelete");
                var btDiscount = ResourcesUtils.FindViewById<SmartButton>(convertView, "btDiscount");


                // Each bind starts with the edit panel closed, so a reused view does not show a
                // panel opened for a different row.
                llEditLabel.Visibility = ViewStates.Gone;
                btDelete.SetBackgroundTint("red");
                btDiscount.SetBackgroundTint("light_yellow");

                var row = Datasource[position];

                txtItem.Text = $"{row.ItemId} - {row.ItemName}";
                txtItemQty.Text = Tools.QtyToText(row.Qty);
                txtPrice.Text = $"Үнэ: {Tools.QtyToText(row.Price)}";
                txtAmount.Text = $"Дүн: {Tools.AmountToText(row.Amount)}";
                txtDiscountAmount.Text = $"Хөнгөлөлт: {Tools.AmountToText(row.DiscountAmount)}";

                // Tapping a row closes the panel opened on the previously tapped row and opens
                // this one, so the delete and discount buttons show only on the last tapped row.
                llDocumentRow.Click += delegate
                {
                    try
                    {
                        if (OldllBtn != null)
                        {
                            OldllBtn.Visibility = ViewStates.Gone;
                            OldllBtn = null;
                        }
                        OldllBtn = llEditLabel;
                        llEditLabel.Visibility = ViewStates.Visible;
                    }
                    catch { }
                };

                // Each control reports its own event type string; the listener tells them apart by
                // EventType and finds the line by position, for example a plus tap on row 2
                // arrives as "QtyPlus" with position 2 and Datasource[2].
                AddClickListener(ibQtyMinus, "QtyMinus", position); // position
                AddClickListener(ibQtyPlus, "QtyPlus", position); // position
                // A tap on the quantity text is reported as "TextChanged", the same type the bank
                // payment row uses for typed amounts.
                AddClickListener(txtItemQty, "TextChanged", position);// position
                AddClickListener(btDiscount, "Discount", position);
                AddClickListener(btDelete, "Delete", position);
                // The background is set only after the listeners, so an error while wiring them
                // leaves the row without this drawable.
                convertView.SetBackgroundResource(Resource.Drawable.RowListViewBackgroundCustom);
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }
    }
}
