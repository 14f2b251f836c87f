/*
 * Shows item counts in four balance groups for a chosen warehouse and opens a detailed list for
 * any group the user taps. InitControls wires up the warehouse code editor, the four tappable rows
 * and the show button, and moves the input panel into an expandable control. OnLoadActivity
 * preselects the configured retail location if there is one, then calls LoadData. LoadData fetches
 * one record per status code and writes each count into its text view. Each row tap starts
 * ItemBalanceByQtyActivity with the editor's current PkId and that row's status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common.Enums;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Нөөцийн хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ItemResourceActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Count displays, one per status code, filled by LoadData.
        /// </summary>
        private SmartTextView txtFinishedItem, 
            txtMinQtyItem,
            txtAlertQtyItem,
            txtMaxQtyItem;

        /// <summary>
        /// Warehouse picker whose PkId filters LoadData and every detail screen opened from here.
        /// </summary>
        private global::SolmeVik.Droid.UI.CodeEdit cdeWarehouse;

        /// <summary>
        /// Tappable rows that each open the detail list for one status code.
        /// </summary>
        private LinearLayout layoutFinished, 
            layoutMinQty, 
            layoutAlertQty, 
            layoutMaxQty;
        public ItemResourceActivity()
        {
            LayoutName = "item_resource";
            ActivityId = "ItemResource";
        }
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                var writeLayout = FindViewById<LinearLayout>(Resource.Id.linearLayoutView);
                var contentLayuot = FindViewById<LinearLayout>(Resource.Id.linearLayoutWrite);

                var expControl = FindViewById<ExpandableControl>(Resource.Id.expandableControlChooseType);

                var btnShow = FindViewById<SmartButton>(Resource.Id.buttonShow);

                txtFinishedItem = FindViewById<SmartTextView>(Resource.Id.textViewFinishedItem);
                txtMinQtyItem = FindViewById<SmartTextView>(Resource.Id.textViewMinQtyItem);
                txtAlertQtyItem = FindViewById<SmartTextView>(Resource.Id.textViewAlertQtyItem);
                txtMaxQtyItem = FindViewById<SmartTextView>(Resource.Id.textViewMaxQtyItem);

                cdeWarehouse = FindViewById<global::SolmeVik.Droid.UI.CodeEdit>(Resource.Id.codeEditWarehouse);

                layoutFinished = FindViewById<LinearLayout>(Resource.Id.linearLayoutFinished);
                layoutMinQty = FindViewById<LinearLayout>(Resource.Id.linearLayoutMinQty);
                layoutAlertQty = FindViewById<LinearLayout>(Resource.Id.linearLayoutAlertQty);
                layoutMaxQty = FindViewById<LinearLayout>(Resource.Id.linearLayoutMaxQty);

                Window.SetSoftInputMode(SoftInput.AdjustResize);

                cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";

                layoutFinished.Click += LayoutFinished_Click;
                layoutMinQty.Click += LayoutMinQty_Click;
                layoutAlertQty.Click += LayoutAlertQty_Click;
                layoutMaxQty.Click += LayoutMaxQty_Click;

                // The panel is detached from its parent before being handed to the expandable
                // control, because an Android view can only have one parent.
                writeLayout.RemoveView(contentLayuot);
                // The panel is made visible after detaching so that it shows once it is placed
                // inside the expandable control.
                contentLayuot.Visibility = ViewStates.Visible;

                // The show button reruns LoadData with whatever warehouse is selected at that
                // moment.
                btnShow.Click += (s, e) =>
                {
                    LoadData();
                };

                expControl.SetContentLayout(contentLayuot);
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
        }
        /// <summary>
        /// Besides the base clearing, this also empties the warehouse editor.
        /// </summary>
        public override void ClearControls()
        {
            base.ClearControls();
            cdeWarehouse.Clear();
        }
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // A RetailPkId of zero or less means none is configured, so the editor is left as it
            // is and LoadData uses whatever PkId it holds.
            if(GeneralConfiguration.RetailPkId > 0)
            {
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);
            }
            LoadData();
        }
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new RetailMobileBusinessLogic())
                {
                    List<ItemResourceModel> itemResourceList = await businessLogic.GetItemResource(cdeWarehouse.PkId);

                    // A null or empty result leaves the four text views with their previous text.
                    if (itemResourceList != null && itemResourceList.Count > 0)
                    {
                        // SingleOrDefault throws if a status code occurs more than once, and that
                        // exception reaches ShowError below. The code-to-view pairing here matches
                        // the click handlers: for example, the "W" count goes to txtFinishedItem,
                        // and tapping layoutFinished opens the "W" list.
                        txtFinishedItem.Text = Tools.QtyToText(itemResourceList.Where(x => x.BalanceStatus == "W")
                        .SingleOrDefault().BalanceCount);

                        txtMaxQtyItem.Text = Tools.QtyToText(itemResourceList.Where(x => x.BalanceStatus == "H")
                            .SingleOrDefault().BalanceCount);

                        txtAlertQtyItem.Text = Tools.QtyToText(itemResourceList.Where(x => x.BalanceStatus == "N")
                            .SingleOrDefault().BalanceCount);

                        txtMinQtyItem.Text = Tools.QtyToText(itemResourceList.Where(x => x.BalanceStatus == "E")
                        .SingleOrDefault().BalanceCount);
                    }
                }
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                // The indicator is closed in finally so it goes away on both success and error.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// The PkId is read at tap time, so a warehouse changed in the editor without pressing Show
        /// still changes the detail list, even though the counts on screen are older.
        /// </summary>
        private void LayoutMaxQty_Click(object sender, EventArgs e)
        {
            try
            {
                // These keys must match the ones ItemBalanceByQtyActivity reads with
                // Intent.GetObject.
                var param = new Dictionary<string, object>
                {
                    { "RetailPkId",cdeWarehouse.PkId },
                    { "BalanceStatus","H" }
                };

                ActivityUtils.StartActivity(typeof(ItemBalanceByQtyActivity), this, param);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Same as the other handlers, but passes status code "N", which pairs with
        /// txtAlertQtyItem.
        /// </summary>
        private void LayoutAlertQty_Click(object sender, EventArgs e)
        {
            try
            {
                var param = new Dictionary<string, object>
                {
                    { "RetailPkId",cdeWarehouse.PkId },
                    { "BalanceStatus","N" }
                };

                ActivityUtils.StartActivity(typeof(ItemBalanceByQtyActivity), this, param);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Passes status code "E", which pairs with txtMinQtyItem.
        /// </summary>
        private void LayoutMinQty_Click(object sender, EventArgs e)
        {
            try
            {
                var param = new Dictionary<string, object>
                {
                    { "RetailPkId",cdeWarehouse.PkId },
                    { "BalanceStatus","E" }
                };

                ActivityUtils.StartActivity(typeof(ItemBalanceByQtyActivity), this, param);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Passes status code "W", which pairs with txtFinishedItem.
        /// </summary>
        private void LayoutFinished_Click(object sender, EventArgs e)
        {
            try
            {
                var param = new Dictionary<string, object>
                {
                    { "RetailPkId",cdeWarehouse.PkId },
                    { "BalanceStatus", "W" }
                };

                ActivityUtils.StartActivity(typeof(ItemBalanceByQtyActivity), this, param);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
