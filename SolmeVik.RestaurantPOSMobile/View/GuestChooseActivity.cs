/*
 * Collects the guest counts for a new order in six integer fields: a total and five breakdown
 * fields. Each field has minus and plus buttons and can also be typed into through the on-screen
 * number keyboard. Whenever a breakdown field changes, by button or by keyboard, AddTotalGuestQty
 * overwrites the total with the sum of the five breakdown fields. The total's own buttons change
 * only the total. OnLoadActivity creates the shared orderHeader and fills it with table data from
 * the intent. The Continue handler reads that header, so OnLoadActivity must have run before
 * Continue is clicked. Continue copies the six counts into the header, passes it to
 * OrderTypeChooseActivity and closes this screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Sfdatagrid;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOS;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;

namespace SolmeVik.RestaurantPOSMobile.View
{
    /// <summary>
    /// Declaring orientation and screen-size changes means Android does not recreate the activity
    /// for them, so the typed counts survive those changes.
    /// </summary>
    [Activity(Label = "Зочин сонгох", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class GuestChooseActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Holds the total guest count. AddTotalGuestQty rewrites it after any breakdown change, so
        /// a total typed by hand is replaced on the next breakdown edit.
        /// </summary>
        private SmartEditText txtTotal;
        private SmartEditText txtMale;
        private SmartEditText txtFemale;
        private SmartEditText txtChild;
        private SmartEditText txtForeign;
        private SmartEditText txtShow;
        /// <summary>
        /// The minus and plus controls are LinearLayouts used as buttons. Each pair is wired in
        /// InitControls to the edit field with the matching suffix.
        /// </summary>
        private LinearLayout btnMinusTotal;
        private LinearLayout btnMinusMale;
        private LinearLayout btnMinusFemale;
        private LinearLayout btnMinusChild;
        private LinearLayout btnMinusForeign;
        private LinearLayout btnMinusShow;
        private LinearLayout btnPlusTotal;
        private LinearLayout btnPlusMale;
        private LinearLayout btnPlusFemale;
        private LinearLayout btnPlusChild;
        private LinearLayout btnPlusForeign;
        private LinearLayout btnPlusShow;

        /// <summary>
        /// These are the containers around each field. Their background tint marks which field the
        /// number keyboard is currently editing.
        /// </summary>
        private LinearLayout llTotal;
        private LinearLayout llMale;
        private LinearLayout llFemale;
        private LinearLayout llChild;
        private LinearLayout llForeign;
        private LinearLayout llShow;
        private SmartButton btnContinue;
        private SmartNumberKeyboard numberKeyboard;

        /// <summary>
        /// Created fresh in OnLoadActivity. The counts are written into it only when Continue is
        /// clicked.
        /// </summary>
        private OrderHeader orderHeader;

        public GuestChooseActivity() : base()
        {
            ActivityId = "GuestChooseActivity";
            LayoutName = "guest_line";
        }

        /// <summary>
        /// Reads the total field, treating empty text as 0. Non-empty text goes through
        /// Convert.ToInt32, so text that is not an integer throws FormatException here. The setter
        /// writes the number's plain string form.
        /// </summary>
        public int GuestQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtTotal.Text))
                    return Convert.ToInt32(txtTotal.Text);
                return 0;
            }
            set
            {
                txtTotal.Text = value.ToString();
            }
        }

        /// <summary>
        /// Uses the same read and write pattern as GuestQty, backed by txtForeign.
        /// </summary>
        public int GuestForeingQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtForeign.Text))
                    return Convert.ToInt32(txtForeign.Text);
                return 0;
            }
            set
            {
                txtForeign.Text = value.ToString();
            }
        }

        /// <summary>
        /// This property is backed by txtMale, and GuestAdultWomenQty below is backed by txtFemale.
        /// </summary>
        public int GuestAdultQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtMale.Text))
                    return Convert.ToInt32(txtMale.Text);
                return 0;
            }
            set
            {
                txtMale.Text = value.ToString();
            }
        }

        public int GuestChildQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtChild.Text))
                    return Convert.ToInt32(txtChild.Text);
                return 0;
            }
            set
            {
                txtChild.Text = value.ToString();
            }
        }

        public int GuestAdultWomenQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtFemale.Text))
                    return Convert.ToInt32(txtFemale.Text);
                return 0;
            }
            set
            {
                txtFemale.Text = value.ToString();
            }
        }

        public int GuestShowQty
        {
            get
            {
                if (!string.IsNullOrEmpty(txtShow.Text))
                    return Convert.ToInt32(txtShow.Text);
                return 0;
            }
            set
            {
                txtShow.Text = value.ToString();
            }
        }

        /// <summary>
        /// Looks up every view by resource id, then attaches the button, tap, Continue and
        /// value-changed handlers. It must run before any of the fields or properties are used.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();
            txtTotal = FindViewById<SmartEditText>(Resource.Id.txtTotal);
            txtMale = FindViewById<SmartEditText>(Resource.Id.txtMale);
            txtFemale = FindViewById<SmartEditText>(Resource.Id.txtFemale);
            txtChild = FindViewById<SmartEditText>(Resource.Id.txtChild);
            txtForeign = FindViewById<SmartEditText>(Resource.Id.txtForeign);
            txtShow = FindViewById<SmartEditText>(Resource.Id.txtShow);
            numberKeyboard = FindViewById<SmartNumberKeyboard>(Resource.Id.numberKeyboard);

            btnMinusTotal = FindViewById<LinearLayout>(Resource.Id.btnMinusTotal);
            btnMinusMale = FindViewById<LinearLayout>(Resource.Id.btnMinusMale);
            btnMinusFemale = FindViewById<LinearLayout>(Resource.Id.btnMinusFemale);
            btnMinusChild = FindViewById<LinearLayout>(Resource.Id.btnMinusChild);
            btnMinusForeign = FindViewById<LinearLayout>(Resource.Id.btnMinusForeign);
            btnMinusShow = FindViewById<LinearLayout>(Resource.Id.btnMinusShow);

            btnPlusTotal = FindViewById<LinearLayout>(Resource.Id.btnPlusTotal);
            btnPlusMale = FindViewById<LinearLayout>(Resource.Id.btnPlusMale);
            btnPlusFemale = FindViewById<LinearLayout>(Resource.Id.btnPlusFemale);
            btnPlusChild = FindViewById<LinearLayout>(Resource.Id.btnPlusChild);
            btnPlusForeign = FindViewById<LinearLayout>(Resource.Id.btnPlusForeign);
            btnPlusShow = FindViewById<LinearLayout>(Resource.Id.btnPlusShow);

            llTotal = FindViewById<LinearLayout>(Resource.Id.llTotal);
            llMale = FindViewById<LinearLayout>(Resource.Id.llMale);
            llFemale = FindViewById<LinearLayout>(Resource.Id.llFemale);
            llChild = FindViewById<LinearLayout>(Resource.Id.llChild);
            llForeign = FindViewById<LinearLayout>(Resource.Id.llForeign);
            llShow = FindViewById<LinearLayout>(Resource.Id.llShow);

            btnContinue = FindViewById<SmartButton>(Resource.Id.btnContinue);

            // Counts are parsed as integers everywhere in this class, so the keyboard is
            // configured with IsNotUseDot.
            numberKeyboard.IsNotUseDot = true;

            // The button handlers are attached inside a UI-thread action. If this code is already
            // on the UI thread, Android runs the action immediately.
            this.RunOnUiThread(() =>
            {
                // Decrementing clamps at zero: 3 becomes 2, 1 becomes 0, and 0 or a negative value
                // becomes 0. A parse failure is caught and shown through ShowError instead of
                // changing the field.
                btnMinusTotal.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtTotal.Text) ? 0 : Convert.ToInt32(txtTotal.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        // Only the total changes here; AddTotalGuestQty is not called. The total
                        // can therefore differ from the breakdown sum until the next breakdown
                        // change.
                        txtTotal.Text = currentQty.ToString();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Incrementing has no upper bound. Empty text counts as 0, so the first tap shows
                // 1.
                btnPlusTotal.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtTotal.Text) ? 0 : Convert.ToInt32(txtTotal.Text);
                        txtTotal.Text = (currentQty + 1).ToString();

                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Every breakdown minus handler follows this shape: clamp at zero, write the
                // field, then recompute the total.
                btnMinusMale.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtMale.Text) ? 0 : Convert.ToInt32(txtMale.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        txtMale.Text = currentQty.ToString();

                        // Recomputes the total right after the change. For example, male going
                        // from 2 to 3 with female 1 and the rest 0 gives a total of 4.
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Every breakdown plus handler increments its field and then recomputes the total.
                btnPlusMale.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtMale.Text) ? 0 : Convert.ToInt32(txtMale.Text);
                        txtMale.Text = (currentQty + 1).ToString();

                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnMinusFemale.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtFemale.Text) ? 0 : Convert.ToInt32(txtFemale.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        txtFemale.Text = currentQty.ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnPlusFemale.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtFemale.Text) ? 0 : Convert.ToInt32(txtFemale.Text);
                        txtFemale.Text = (currentQty + 1).ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // The child, foreign and show handlers below repeat the same clamp-or-increment
                // steps, each with its own field.
                btnMinusChild.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtChild.Text) ? 0 : Convert.ToInt32(txtChild.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        txtChild.Text = currentQty.ToString();

                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnPlusChild.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtChild.Text) ? 0 : Convert.ToInt32(txtChild.Text);
                        txtChild.Text = (currentQty + 1).ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnMinusForeign.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtForeign.Text) ? 0 : Convert.ToInt32(txtForeign.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        txtForeign.Text = currentQty.ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnPlusForeign.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtForeign.Text) ? 0 : Convert.ToInt32(txtForeign.Text);
                        txtForeign.Text = (currentQty + 1).ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                // Works like the other breakdown minus handlers; txtShow is also part of the total
                // sum.
                btnMinusShow.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtShow.Text) ? 0 : Convert.ToInt32(txtShow.Text);

                        if (currentQty <= 1)
                        {
                            currentQty = 0;
                        }
                        else
                        {
                            currentQty = currentQty - 1;
                        }

                        txtShow.Text = currentQty.ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };

                btnPlusShow.Click += (a, b) =>
                {
                    try
                    {
                        int currentQty = string.IsNullOrEmpty(txtShow.Text) ? 0 : Convert.ToInt32(txtShow.Text);
                        txtShow.Text = (currentQty + 1).ToString();
                        AddTotalGuestQty();
                    }
                    catch (Exception ex)
                    {
                        SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                };
            });

            // Tapping a field binds the number keyboard to it and highlights its container. A lone
            // "0" is cleared so entry starts from an empty field instead of from the zero.
            txtTotal.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtTotal, false, true);
                SetFocusedEditTextBackground(llTotal);

                txtTotal.Text = txtTotal.Text == "0" ? "" : txtTotal.Text;
            };

            // Each breakdown field repeats the same steps as the total field, with its own
            // container passed to SetFocusedEditTextBackground.
            txtMale.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtMale, false, true);
                SetFocusedEditTextBackground(llMale);

                txtMale.Text = txtMale.Text == "0" ? "" : txtMale.Text;
            };

            txtChild.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtChild, false, true);
                SetFocusedEditTextBackground(llChild);

                txtChild.Text = txtChild.Text == "0" ? "" : txtChild.Text;
            };

            txtFemale.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtFemale, false, true);
                SetFocusedEditTextBackground(llFemale);

                txtFemale.Text = txtFemale.Text == "0" ? "" : txtFemale.Text;
            };

            txtForeign.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtForeign, false, true);
                SetFocusedEditTextBackground(llForeign);

                txtForeign.Text = txtForeign.Text == "0" ? "" : txtForeign.Text;
            };

            txtShow.Click += (a, b) =>
            {
                numberKeyboard.SetEditText(txtShow, false, true);
                SetFocusedEditTextBackground(llShow);

                txtShow.Text = txtShow.Text == "0" ? "" : txtShow.Text;
            };
            
            // Continue copies all six counts through the parsing properties into the header built
            // in OnLoadActivity, which also holds the table data.
            btnContinue.Click += (a, b) =>
            {
                orderHeader.GuestQty = GuestQty;
                orderHeader.GuestAdultQty = GuestAdultQty;
                orderHeader.GuestAdultWomenQty = GuestAdultWomenQty;
                orderHeader.GuestChildQty = GuestChildQty;
                orderHeader.GuestForeingQty = GuestForeingQty;
                orderHeader.GuestShowQty = GuestShowQty;

                // The header is passed to the next activity under the "OrderHeader" key.
                ActivityUtils.StartActivity(typeof(OrderTypeChooseActivity), this, new Dictionary<string, object>()
                {
                    {"OrderHeader", orderHeader}
                });
                // Finishing removes this screen from the back stack, so going back from the next
                // screen skips guest entry.
                Finish();
            };


            // Keyboard edits also keep the total in sync. txtTotal has no such handler, so writing
            // the total here does not trigger another recomputation.
            txtChild.EditValueChanged += (a, b) =>
            {
                AddTotalGuestQty();
            };

            txtFemale.EditValueChanged += (a, b) =>
            {
                AddTotalGuestQty();
            };

            txtForeign.EditValueChanged += (a, b) =>
            {
                AddTotalGuestQty();
            };

            txtMale.EditValueChanged += (a, b) =>
            {
                AddTotalGuestQty();
            };

            txtShow.EditValueChanged += (a, b) =>
            {
                AddTotalGuestQty();
            };
        }

        /// <summary>
        /// Each load starts from a new header. If the intent has no "Table" object, the header
        /// keeps its default hall and table values.
        /// </summary>
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            orderHeader = new OrderHeader();
            var table = this.Intent.GetObject<TableView>("Table");

            if (table != null)
            {
                orderHeader.HallName = table.HallName;
                orderHeader.TableName = table.Name;
                // A null hall id from the table is stored as 0.
                orderHeader.HallPkId = table.HallPkId ?? 0;
                orderHeader.TablePkId = table.PkId;
                orderHeader.TableId = table.Id;
            }
        }

        /// <summary>
        /// Tints the selected container with the highlight color and resets the other five to the
        /// base color. SrcAtop paints the color only over the background's existing opaque pixels,
        /// which keeps the background's shape.
        /// </summary>
        private void SetFocusedEditTextBackground(LinearLayout llSelected)
        {
            llSelected.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#81A4F6"), Android.Graphics.PorterDuff.Mode.SrcAtop));

            // Each check skips the selected container, so its highlight is not overwritten by the
            // reset color in the same call.
            if (llSelected != llChild)
            {
                llChild.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }

            if (llSelected != llFemale)
            {
                llFemale.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }

            if (llSelected != llForeign)
            {
                llForeign.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }

            if (llSelected != llMale)
            {
                llMale.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }

            if (llSelected != llShow)
            {
                llShow.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }

            if (llSelected != llTotal)
            {
                llTotal.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.ParseColor("#4C7DF3"), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }
        }

        /// <summary>
        /// Sums the five breakdown fields into the total, reading empty fields as 0. For example,
        /// male 2, female 1, child 1, foreign 0 and show 0 give a total of 4. Any manually entered
        /// total is overwritten.
        /// </summary>
        private void AddTotalGuestQty()
        {
            GuestQty = GuestAdultQty + GuestAdultWomenQty + GuestChildQty + GuestForeingQty + GuestShowQty;
        }

    }
}
