/*
 * Serves as the base for dialogs tied to an activity: creation runs a binding hook, then wires an
 * optional close button, and dismissal raises a Closed event. Subscribers to Closed are kept in
 * one delegate field that is updated without locks. Dismiss, whether called directly or by the
 * close button, runs the base dismissal first and then notifies those subscribers.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading;

namespace SolmeVik.Droid.Core
{
    public class BaseDialog : Dialog
    {
        #region Fields

        private Button btnDlgClose;
        /// <summary>
        /// Backing delegate for Closed; it stays null until a handler is added and is written only
        /// through the compare-exchange loops below.
        /// </summary>
        private EventHandler onDismissDialog;
        protected Activity CurrentContext;

        #endregion

        #region Constructor

        public BaseDialog(Activity activity)
            : base(activity)
        {
            this.CurrentContext = activity;
        }

        public BaseDialog(Activity activity, int themeResId)
            : base(activity, themeResId)
        {
            this.CurrentContext = activity;
        }


        #endregion

        #region EventHandler

        /// <summary>
        /// Occurs when the Dialog is closed.
        /// </summary>
        public event EventHandler Closed
        {
            add
            {
                EventHandler handler = this.onDismissDialog;
                EventHandler current;

                // The handler is combined with a snapshot, and the result is published only if the
                // field still holds that snapshot; otherwise CompareExchange returns the newer
                // value and the loop retries with it.
                do
                {
                    current = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(current, value);
                    handler = Interlocked.CompareExchange(ref this.onDismissDialog, updated, current);
                }
                while (handler != current);
            }

            remove
            {
                EventHandler handler = this.onDismissDialog;
                EventHandler current;

                do
                {
                    current = handler;
                    // Removing a handler that was never added leaves the list unchanged, so the
                    // exchange succeeds and the loop ends.
                    EventHandler updated = (EventHandler)Delegate.Remove(current, value);
                    handler = Interlocked.CompareExchange(ref this.onDismissDialog, updated, current);
                }
                while (handler != current);
            }
        }
        #endregion

        #region Fields

        protected bool ActionInProgress { get; set; }

        #endregion

        #region lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The hook runs before the close button lookup, so the lookup sees any views the hook
            // has set up.
            InitilizeControls();
            btnDlgClose = ResourcesUtils.FindViewById<Button>(this, "btnDlgClose");

            // Layouts without a view named btnDlgClose skip this wiring.
            if (btnDlgClose != null)
                btnDlgClose.Click += btnDlgClose_Click;
        }

        public override void Dismiss()
        {
            base.Dismiss();
            // Handlers run after base.Dismiss; the null check lets Dismiss work with no
            // subscribers.
            if (onDismissDialog != null)
                onDismissDialog(this, new EventArgs());
        }
        #endregion

        #region Interface methods

        /// <summary>
        /// Binding UI Controls
        /// </summary>
        protected virtual void InitilizeControls()
        {

        }

        /// <summary>
        /// Clears Android UI controls.
        /// </summary>
        protected virtual void ClearControls() { }

        /// <summary>
        /// Populates Android UI controls.
        /// </summary>
        protected virtual void FillControls() { }
        #endregion

        #region events
        private void btnDlgClose_Click(object sender, EventArgs e)
        {
            // Going through the overridden Dismiss makes Closed fire for button closes too.
            this.Dismiss();
        }

        #endregion
    }
}
