using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.Business;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Үйлчилгээний баримтын жагсаалтын мөр: дарахад засна, устгах товч
    /// </summary>
    public class ServiceDocumentAdapter : BaseListViewRowAdapter<ServiceDocumentListModel>
    {
        /// <summary>
        /// The row layout must contain llRow, the text views named below and btnDelete, because
        /// they are looked up by name.
        /// </summary>
        public override string LayoutName
        {
            get { return "service_document_row"; }
        }

        public ServiceDocumentAdapter(Context context, List<ServiceDocumentListModel> listModels, Action dismiss = null) : base(context, listModels, dismiss)
        {

        }

        #region Abstracts

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            LinearLayout llRow = convertView.FindViewById<LinearLayout>("llRow");
            SmartTextView txtDocumentNumber = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
            SmartTextView txtDocumentDate = convertView.FindViewById<SmartTextView>("txtDocumentDate");
            SmartTextView txtRoom = convertView.FindViewById<SmartTextView>("txtRoom");
            SmartTextView txtAmount = convertView.FindViewById<SmartTextView>("txtAmount");
            SmartTextView txtCreatedBy = convertView.FindViewById<SmartTextView>("txtCreatedBy");
            ImageButton btnDelete = convertView.FindViewById<ImageButton>("btnDelete");

            var row = base.Datasource[position];

            txtDocumentNumber.Text = row.DocumentNumber;
            txtDocumentDate.Text = string.Format("{0:yyyy/MM/dd}", row.DocumentDate);
            txtRoom.Text = row.RoomName;
            // A missing amount is shown as 0.
            txtAmount.Text = Tools.AmountToText(row.Amount.GetValueOrDefault());
            txtCreatedBy.Text = row.CreatedBy;

            // A tap on the row sends "Edit" and the delete button sends "Delete", each with the
            // row position. The list's listener tells the two apart only by these names.
            AddClickListener(llRow, "Edit", position);
            AddClickListener(btnDelete, "Delete", position);
        }

        #endregion Abstracts
    }
}
