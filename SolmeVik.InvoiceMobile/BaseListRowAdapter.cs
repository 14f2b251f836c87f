using Android.Content;
using Android.Views;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.InvoiceMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile
{
    public class BaseListRowAdapter<T> : BaseRowAdapter<T>
    {
        #region Const Variables

        IAdapterActionButtonListener actionButtonListener = null;

        public bool UseRowBackGroundColor { get; set; } = true;
        #endregion

        #region Constructor

        public BaseListRowAdapter(Context context, List<T> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        #endregion

        /// <summary>
        /// Left empty here; subclasses bind their row views.
        /// </summary>
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
        }

        public virtual void SetActionButtonListener(IAdapterActionButtonListener listener)
        {
            this.actionButtonListener = listener;
        }

        public virtual void AddClickListener(Object sender, string eventType, int position)
        {
            try
            {
                // A null sender is ignored silently. Any other non-View sender is reported through
                // ShowError, not thrown to the caller.
                if (sender == null)
                    return;

                if (sender is View)
                {
                    var v = sender as View;
                    // Event type and position travel with the view as JSON in its Tag, and
                    // view_Click reads them back. Removing before adding keeps a reused row view
                    // from stacking duplicate handlers.
                    var stringeventArg = JsonConvert.SerializeObject(new BaseRowAdapterEvent { EventType = eventType, Position = position });
                    v.Tag = stringeventArg;
                    v.Click -= view_Click;
                    v.Click += view_Click;
                }
                else
                {
                    throw new Exception("View is UnDefined");
                }
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        void view_Click(object sender, EventArgs e)
        {
            try
            {
                var v = sender as View;
                // Position is the one from the last bind. If Datasource has shrunk since then, the
                // index fails and the error is shown. With no listener set, the click has no
                // effect.
                var eventArg = JsonConvert.DeserializeObject<BaseRowAdapterEvent>(v.Tag + "");

                actionButtonListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[eventArg.Position], eventArg.EventType, eventArg.Position, sender, 0));
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        private class BaseRowAdapterEvent
        {
            public string EventType { get; set; }
            public int Position { get; set; }
        }
    }
}
