/*
 * Connects per-row Android views to one action listener for list adapters. The Add...Listener
 * methods serialize an event type and row position to JSON, store it in the view's Tag, and
 * subscribe a shared handler. When the view fires, the handler parses the Tag back, looks up the
 * row in Datasource, and passes item, event type, position, sender and a press duration to the
 * listener set through SetActionButtonListener. Subclasses bind rows in InitilizeControls and may
 * raise ActionInProgress while binding so that text and touch callbacks are ignored. Exceptions
 * are shown through UserInterfaceUtils.ShowError instead of reaching the caller.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.Entity.Interfaces;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.RetailMobile
{

    public class BaseListRowAdapter<T> : BaseRowAdapter<T>
    {
        #region Const Variables

        /// <summary>
        /// Receives every row event; while it is null the handlers still parse tags but forward
        /// nothing.
        /// </summary>
        IAdapterActionButtonListener actionButtonListener = null;
        /// <summary>
        /// When true, view_AfterTextChanged and view_ClickAndLongClick return at once; view_Click
        /// does not check it.
        /// </summary>
        protected bool ActionInProgress = false;

        public bool UseRowBackGroundColor { get; set; } = true;
        #endregion

        #region Constructor

        public BaseListRowAdapter(Context context, List<T> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        #endregion

        /// <summary>
        /// Binds nothing here; subclasses call it first and then fill their own views.
        /// </summary>
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
        }


        /// <summary>
        /// Replaces any earlier listener, so only one listener receives events at a time.
        /// </summary>
        public virtual void SetActionButtonListener(IAdapterActionButtonListener listener)
        {
            this.actionButtonListener = listener;
        }

        public virtual void AddClickListener(Object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;

                if (sender is View)
                {
                    var v = sender as View;
                    var stringeventArg = JsonConvert.SerializeObject(new BaseRowAdapterEvent { EventType = eventType, Position = position });
                    // The Tag is overwritten on each bind, so a recycled row view rebound to
                    // another item carries that item's position.
                    v.Tag = stringeventArg;
                    // Removing before adding keeps exactly one subscription of this handler when
                    // the same view is bound again; removing a handler that was never added does
                    // nothing.
                    v.Click -= view_Click;
                    v.Click += view_Click;
                }
                else
                {
                    // A sender that is not a View falls into the catch below and is shown as an
                    // error rather than thrown to the caller.
                    throw new Exception("View is UnDefined");
                }
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        public virtual void AddAfterTextChangedListener(Object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;

                if (sender is TextView)
                {
                    var v = sender as TextView;
                    var stringeventArg = JsonConvert.SerializeObject(new BaseRowAdapterEvent { EventType = eventType, Position = position });
                    v.Tag = stringeventArg;

                    v.AfterTextChanged -= view_AfterTextChanged;
                    v.AfterTextChanged += view_AfterTextChanged;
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

        /// <summary>
        /// Assigning Text from code also raises AfterTextChanged, which is why ActionInProgress is
        /// checked before anything else.
        /// </summary>
        private void view_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            if (ActionInProgress)
                return;

            try
            {
                var senderTxt = sender as TextView;
                var tag = (senderTxt).Tag;
                // Concatenation turns the Java tag object into its string form; a view that was
                // never tagged fails here or on the property access below and ends in the catch.
                var stringEvent = tag + "";
                var eventArg = JsonConvert.DeserializeObject<BaseRowAdapterEvent>(stringEvent);

                Android.Util.Log.Debug("Click ============================== > ", $"EventType = {eventArg.EventType}, Position = {eventArg.Position} ");
                // The last argument is 0 because a text change has no press duration.
                actionButtonListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[eventArg.Position], eventArg.EventType, eventArg.Position, sender, 0));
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
                var tag = v.Tag;
                var stringEvent = tag + "";
                var eventArg = JsonConvert.DeserializeObject<BaseRowAdapterEvent>(stringEvent);

                Android.Util.Log.Debug("Click ============================== > ", $"EventType = {eventArg.EventType}, Position = {eventArg.Position} ");
                actionButtonListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[eventArg.Position], eventArg.EventType, eventArg.Position, sender, 0));
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        public virtual void AddTouchListener(Object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;

                if (sender is View)
                {
                    var v = sender as View;
                    var stringeventArg = JsonConvert.SerializeObject(new BaseRowAdapterEvent { EventType = eventType, Position = position });

                    // Same tagging as AddClickListener, but the view reports through its Touch
                    // event so the handler can measure how long it was pressed.
                    v.Tag = stringeventArg;
                    v.Touch -= view_ClickAndLongClick;
                    v.Touch += view_ClickAndLongClick;
                }
                else
                {
                    throw new Exception("AddButtonClickListener is UnDefined");
                }

            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        void view_ClickAndLongClick(object sender, View.TouchEventArgs e)
        {
            if (ActionInProgress)
                return;

            // Only the finger-up action is forwarded, so each gesture is reported once, at
            // release.
            if (e.Event == null || e.Event.Action != Android.Views.MotionEventActions.Up)
                return;

            try
            {
                Android.Util.Log.Debug("view_ClickAndLongClick ============================== > ", $"Event = {e.Event}");
                var v = sender as View;
                var tag = v.Tag;
                var stringEvent = tag + "";
                var eventArg = JsonConvert.DeserializeObject<BaseRowAdapterEvent>(stringEvent);


                // EventTime minus DownTime is the press length in milliseconds; for example, a
                // down at 1000 and an up at 1650 gives 650, which lets the listener tell a tap
                // from a long press.
                actionButtonListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[eventArg.Position], eventArg.EventType, eventArg.Position, sender, (e.Event.EventTime - e.Event.DownTime)));
            }
            catch (Exception e1)
            {
                UserInterfaceUtils.ShowError(Context, e1);
            }
        }

        /// <summary>
        /// Shape of the JSON kept in each view's Tag, for example
        /// {"EventType":"Delete","Position":3}.
        /// </summary>
        private class BaseRowAdapterEvent
        {
            public string EventType { get; set; }
            public int Position { get; set; }
        }
    }
}
