/*
 * Renders one row of the item price list. For each position it reads the ItemModel from Datasource
 * and fills six text views. These show the code and name, barcode, wholesale quantity and price,
 * base price and sale price, with amounts formatted by Tools.AmountToText. It then applies the
 * grid row background.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.RetailMobile
{
    public class ItemPriceAdapter : BaseListRowAdapter<ItemModel>
    {
        /// <summary>
        /// Row layout for this adapter; the six views looked up by name in InitilizeControls must
        /// be present in it.
        /// </summary>
        public override string LayoutName => "itemprice_list_row";

        public ItemPriceAdapter(Context context,
                                List<ItemModel> listModels,
                                Action dismiss) : base(context, listModels, dismiss) { }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                var txtItem = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItem");
                var txtBarcode = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBarcode");
                var txtBasePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBasePrice");
                var txtSalePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSalePrice");
                var txtWholeQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtWholeQty");
                var txtWholePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtWholePrice");
                // Position indexes the list passed to the constructor, so the caller's list and
                // the list view must stay in step.
                var model = Datasource[position];
                txtItem.Text = $"{model.Id} - {model.Name}";
                txtBarcode.Text = $"Баар код: {model.Barcode}";
                txtWholeQty.Text = $"Бөөний тоо: {Tools.AmountToText(model.WholeQty)}";
                txtWholePrice.Text = $"Бөөний үнэ: {Tools.AmountToText(model.WholePrice)}";
                txtBasePrice.Text = $"Авсан үнэ: {Tools.AmountToText(model.BasePrice)}";
                txtSalePrice.Text = $"Худалдах үнэ: {Tools.AmountToText(model.SalePrice)}";

                convertView.SetBackgroundResource(Resource.Color.grid_row_bg);
            }
            catch (Exception exc)
            {
                // A failure while filling one row is reported through ShowError and not thrown out
                // of the row-building call.
                UserInterfaceUtils.ShowError(Context, exc, "Алдаа");
            }
        }
    }
}
