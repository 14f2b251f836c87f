/*
 * Connects views inside list rows to a single IAdapterActionListener. Each Add method attaches one
 * of the class's private handlers to a view and writes the row's event type and position into the
 * view's Tag as JSON. When the view fires, the handler parses the Tag, looks up the row model in
 * Datasource by that position and passes an ItemClickEventArgs to the listener. Touch handling
 * acts only on finger-up and uses a one-second flag, shared across rows, to mark a second short
 * tap on the same row as a double click. Errors in attach and handler methods are shown through
 * UserInterfaceUtils.ShowError and are not rethrown.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.Droid.UI.Adapters
{
    public class BaseListViewRowAdapter<T> : BaseRowAdapter<T>
    {
        /// <summary>
        /// Payload stored as JSON in a view's Tag. Position indexes Datasource, and EventType is
        /// passed through unchanged to the listener.
        /// </summary>
        public class BaseSaleRowAdapterEvent
        {
            public string EventType { get; set; }
            public int Position { get; set; }
        }

        /// <summary>
        /// Every handler calls this with a null-conditional call, so events raised before
        /// SetActionButtonListener runs are dropped.
        /// </summary>
        private IAdapterActionListener actionListener;

        protected bool UseDoubleClickInTouchEvent { get; set; } = false;
        /// <summary>
        /// True during the one-second window that ShakeUi opens after a short tap. It is written
        /// from a thread-pool thread.
        /// </summary>
        private bool CurrentTouchEventIsLongClick { get; set; }
        /// <summary>
        /// Row of the last touch passed to the listener. It is -1 before any touch.
        /// </summary>
        private int CurrentTouchEventPosition { get; set; } = -1;
        /// <summary>
        /// Stops Sender_TextChanged from re-entering when the listener changes the text it is
        /// reacting to.
        /// </summary>
        protected bool ActionInProgress { get; set; }

        public BaseListViewRowAdapter(Context context, List<T> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
        }

        public BaseListViewRowAdapter(
            Android.Content.Context context,
            System.Collections.Generic.List<T> listModels, string activityId,
            Action dismiss = null)
            : base(context, listModels, activityId, dismiss)
        {

        }
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {

        }

        public virtual void SetActionButtonListener(IAdapterActionListener listener)
        {
            actionListener = listener;
        }


        /// <summary>
        /// Removing the handler before adding it means repeated calls on a recycled row view leave
        /// one Click subscription. Each call overwrites the Tag, so the latest position wins.
        /// </summary>
        public virtual void AddClickListener(object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;
                if (!(sender is View))
                    throw new Exception("AddButtonClickListener is UnDefined");

                View view = (View)sender;
                view.Click -= Touch_Click;
                view.Click += Touch_Click;
                // For example, eventType "delete" and position 3 give
                // {"EventType":"delete","Position":3}.
                view.Tag = JsonConvert.SerializeObject(new BaseSaleRowAdapterEvent { EventType = eventType, Position = position });

            }
            catch (System.Exception ex)
            {

                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Same pattern as AddClickListener, but for raw Touch events.
        /// </summary>
        public virtual void AddTouchListener(object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;
                if (!(sender is View))
                    throw new Exception("AddButtonClickListener is UnDefined");

                View view = (View)sender;
                view.Touch -= Touch_TouchEventHandledGestures;
                view.Touch += Touch_TouchEventHandledGestures;
                view.Tag = JsonConvert.SerializeObject(new BaseSaleRowAdapterEvent { EventType = eventType, Position = position });

            }
            catch (System.Exception ex)
            {

                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Same pattern for the Filled event of a CodeEdit. Any other control type raises an
        /// exception, which is reported through ShowError.
        /// </summary>
        public virtual void AddCodeEditFilled(object sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;
                if (!(sender is CodeEdit))
                    throw new Exception("CodeEditFilled is UnDefined");

                CodeEdit edit = sender as CodeEdit;
                edit.Filled -= control_Filled;
                edit.Filled += control_Filled;
                edit.Tag = JsonConvert.SerializeObject(new BaseSaleRowAdapterEvent { EventType = eventType, Position = position });

            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
        private void Touch_Click(object sender, EventArgs e)
        {
            try
            {
                string str = ((View)sender).Tag?.ToString() ?? "";
                var tagObj = JsonConvert.DeserializeObject<BaseSaleRowAdapterEvent>(str);
                // The Tag's position selects the model, so a stale position from a recycled view
                // picks whatever item is now at that index. The duration of 0 marks a plain click.
                actionListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[tagObj.Position], tagObj.EventType, tagObj.Position, sender, 0));
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
        private void Touch_TouchEventHandledGestures(object sender, View.TouchEventArgs e)
        {
            try
            {
                // Down and Move events return here, so the listener sees each gesture at most
                // once.
                bool isTouchEnded = e.Event != null && e.Event.Action == MotionEventActions.Up;
                if (!isTouchEnded)
                {

                    return;
                }
                BaseSaleRowAdapterEvent str;
                ItemClickEventArgs eventArgs;
                str = JsonConvert.DeserializeObject<BaseSaleRowAdapterEvent>(((View)sender).Tag?.ToString() ?? string.Empty);
                // Press length in milliseconds, from DownTime to release. ItemClickEventArgs uses
                // it to derive IsLongClick.
                eventArgs = new ItemClickEventArgs(Datasource[str.Position], str.EventType, str.Position, sender, e.Event.EventTime - e.Event.DownTime);

                try
                {
                    // Trace: a short tap on row 2 finds the flag false, so it opens the window,
                    // and the position becomes 2. Another short tap on row 2 within a second finds
                    // the flag true and the same position, so it is flagged IsDoubleClick. A tap
                    // on row 5 in that window is neither doubled nor reopens the window.
                    if (!eventArgs.IsLongClick)
                    {
                        if (CurrentTouchEventIsLongClick)
                        {
                            if (CurrentTouchEventPosition == str.Position)
                                eventArgs.IsDoubleClick = true;
                        }
                        else
                        {
                            // Not awaited, so the listener is called right away while the window
                            // runs on a pool thread.
                            DoLongClickIfNeed();
                        }
                    }
                }
                catch
                {
                }

                actionListener?.OnButtonClickListener(eventArgs);
                // Set after the listener call, so the next touch compares against this one.
                CurrentTouchEventPosition = str.Position;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }


        /// <summary>
        /// The Tag is written the same way as in the other Add methods. Sender_TextChanged reads it
        /// back when the text changes.
        /// </summary>
        public virtual void AddTextChangedListener(SmartEditText sender, string eventType, int position)
        {
            try
            {
                if (sender == null)
                    return;

                sender.TextChanged -= Sender_TextChanged;
                sender.TextChanged += Sender_TextChanged;
                sender.Tag = JsonConvert.SerializeObject(new BaseSaleRowAdapterEvent { EventType = eventType, Position = position });
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Removing a handler that was never attached does nothing. The Tag is left in place.
        /// </summary>
        public virtual void RemoveClickListener(View sender)
        {
            try
            {
                if (sender == null)
                    return;

                sender.Click -= Touch_Click;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        public virtual void RemoveTouchListener(View sender)
        {
            try
            {
                if (sender == null)
                    return;

                sender.Touch -= Touch_TouchEventHandledGestures;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        public virtual void RemoveTextChangedListener(SmartEditText sender)
        {
            try
            {
                if (sender == null)
                    return;

                sender.TextChanged -= Sender_TextChanged;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        private void Sender_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Text changes raised while a listener call is already in progress are ignored.
            if (ActionInProgress)
                return;
            try
            {
                ActionInProgress = true;
                var rowView = sender as View;
                string str = rowView?.Tag?.ToString() ?? "";
                var tagObj = JsonConvert.DeserializeObject<BaseSaleRowAdapterEvent>(str);
                actionListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[tagObj.Position], tagObj.EventType, tagObj.Position, sender, 0));
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
            finally
            {
                // Cleared in finally, so an exception does not leave text events blocked.
                ActionInProgress = false;
            }
        }

        /// <summary>
        /// This is async void, so callers cannot observe completion. If Task.Run faults, the catch
        /// clears the flag.
        /// </summary>
        private async void DoLongClickIfNeed()
        {
            try
            {
                await System.Threading.Tasks.Task.Run(ShakeUi);
            }
            catch
            {
                CurrentTouchEventIsLongClick = false;
            }
        }
        /// <summary>
        /// Blocks a pool thread for 1000 ms. That sleep sets the length of the double-tap window.
        /// </summary>
        private void ShakeUi()
        {
            CurrentTouchEventIsLongClick = true;
            Thread.Sleep(1000);
            CurrentTouchEventIsLongClick = false;
        }

        // CodeEditFilled
        private void control_Filled(object sender, EventArgs e)
        {
            try
            {
                // The CodeEdit is cast to View to read the Tag written by AddCodeEditFilled.
                string str = ((View)(sender as CodeEdit)).Tag?.ToString() ?? "";
                var tagObj = JsonConvert.DeserializeObject<BaseSaleRowAdapterEvent>(str);
                actionListener?.OnButtonClickListener(new ItemClickEventArgs(Datasource[tagObj.Position], tagObj.EventType, tagObj.Position, sender, 0));
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
