using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.Entities;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Үйлчилгээний баримтын мөр: нэр, үнэ, тоо (+/-), дүн, устгах
    /// </summary>
    public abstract class ServiceLineAdapter<T> : BaseListViewRowAdapter<T>, IAdapterActionListener
    {
        private IAdapterActionButtonListener buttonListener;

        /// <summary>
        /// Shared row for service documents. Subclasses only say how to read name, price, quantity
        /// and amount from their line type.
        /// </summary>
        public override string LayoutName
        {
            get { return "service_line_row"; }
        }

        protected ServiceLineAdapter(Context context, List<T> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        protected abstract string GetName(T row);

        protected abstract decimal GetPrice(T row);

        protected abstract decimal GetQty(T row);

        protected abstract decimal GetAmount(T row);

        /// <summary>
        /// Keeps the caller's listener and registers this adapter with the base instead, so every
        /// button click goes through OnButtonClickListener first.
        /// </summary>
        public void SetActionButtonListener(IAdapterActionButtonListener listener)
        {
            buttonListener = listener;
            base.SetActionButtonListener(this);
        }

        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            // A click that arrives before a listener is set is dropped.
            buttonListener?.OnButtonClickListener(e);
        }

        #region Abstracts

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            SmartTextView txtName = convertView.FindViewById<SmartTextView>("txtName");
            SmartTextView txtPrice = convertView.FindViewById<SmartTextView>("txtPrice");
            SmartTextView txtQty = convertView.FindViewById<SmartTextView>("txtQty");
            SmartTextView txtAmount = convertView.FindViewById<SmartTextView>("txtAmount");
            ImageButton btnQtyMinus = convertView.FindViewById<ImageButton>("btnQtyMinus");
            ImageButton btnQtyPlus = convertView.FindViewById<ImageButton>("btnQtyPlus");
            ImageButton btnDelete = convertView.FindViewById<ImageButton>("btnDelete");

            var row = base.Datasource[position];

            txtName.Text = GetName(row);
            txtPrice.Text = Tools.AmountToText(GetPrice(row));
            txtQty.Text = Tools.AmountToText(GetQty(row));
            // The stored amount is shown as it is and is not recomputed from price × quantity
            // here, so whoever handles the +/- actions must update it.
            txtAmount.Text = Tools.AmountToText(GetAmount(row));

            // QtyMinus, QtyPlus and Delete are the action names the listener receives in
            // ItemClickEventArgs.
            AddClickListener(btnQtyMinus, "QtyMinus", position);
            AddClickListener(btnQtyPlus, "QtyPlus", position);
            AddClickListener(btnDelete, "Delete", position);
        }

        #endregion Abstracts
    }
}
