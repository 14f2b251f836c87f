/*
 * Row adapter for online service documents. For each position, it fills eight text views in the
 * "onlineservice_row" layout from the matching model. Dates are formatted as year/month/day, and
 * the begin and end times add 24-hour hour and minute. Null fields show as empty text because of
 * string.Format. Any exception while binding a row is shown to the user as an error dialog instead
 * of being thrown.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.POS;
using System;
using System.Collections.Generic;
namespace SolmeVik.Droid.UI
{
    public class OnlineServiceAdapter : BaseRowAdapter<OnlineServiceDocumentModel>
    {
        public override string LayoutName
        {
            get { return "onlineservice_row"; }
        }

        /// <summary>
        /// The dismiss action and the model list are passed straight to the base adapter.
        /// </summary>
        public OnlineServiceAdapter(Context context, List<OnlineServiceDocumentModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {           
            OnlineServiceDocumentModel m;
            try
            {
                // The base adapter binds its part of the row first. This method then fills the
                // text views by resource name.
                base.InitilizeControls(position, convertView, parent);
                // position indexes directly into Datasource. A null entry leaves the row's text
                // views untouched.
                m = this.Datasource[position];
                if (m != null)
                {
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtEmployeeName").Text = string.Format("{0}", m.ServiceEmployeeName);
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtEmployee").Text = string.Format("{0}", m.OnlineEmployeeName);
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDocumentDate").Text = string.Format("{0:yyyy/MM/dd}", m.DocumentDate);
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBeginTime").Text = string.Format("{0:yyyy/MM/dd HH:mm}", m.BeginTime);
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtEndTime").Text = string.Format("{0:yyyy/MM/dd HH:mm}", m.EndTime);                    
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtServiceStatus").Text = string.Format("{0}", m.ServiceStatusStr);                    
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtNote").Text = string.Format("{0}", m.Note);                    
                    ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDecideNote").Text = string.Format("{0}", m.DecideNote);


                }
                // The background is applied even when the model is null, so every row gets the
                // same clickable white style.
                convertView.SetBackgroundResource(Resource.Drawable.click_list_white);
            }
            catch (Exception e)
            {

                // Errors are reported for each row through the adapter's Context, so a repeated
                // failure can show a dialog for every row bound.
                UserInterfaceUtils.ShowError(this.Context, e, "Алдаа");

            }
        }
    }
}
