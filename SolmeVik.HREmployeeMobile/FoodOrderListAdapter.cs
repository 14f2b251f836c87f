/*
 * Shows food menu rows with a quantity field and minus and plus buttons, and writes each edited
 * quantity back into its FoodMenu item. The buttons change only the field's text. The
 * AfterTextChanged handler parses that text into item.Qty and then tells the optional refresh
 * listener the row's position, so the listener hears of every change, whether typed or made by a
 * button. Long-pressing minus sets the item to zero directly. Images come from the application
 * server, with a bundled picture when none is set or starting the load throws.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Work;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile
{
    public class FoodOrderListAdapter : BaseAdapter<FoodMenu>
    {
        /// <summary>
        /// Held by reference, not copied, so quantity edits change the caller's FoodMenu objects.
        /// </summary>
        private List<FoodMenu> items;
        private Activity context;
        /// <summary>
        /// Optional; until SetRefreshButtonListener is called, quantity changes are stored but not
        /// reported.
        /// </summary>
        private IRefreshButtonListener _refreshButtonListener;

        public FoodOrderListAdapter(Activity context, List<FoodMenu> items)
            : base()
        {
            this.context = context;
            this.items   = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override FoodMenu this[int position]
            => items[position];

        public override int Count
            => items.Count;

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            var item = items[position];
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.Item_FoodOrder, null);

            var txtName    = view.FindViewById<TextView>(Resource.Id.txt_name);
            var btnDec     = view.FindViewById<ImageButton>(Resource.Id.btn_dec);
            var btnInc     = view.FindViewById<ImageButton>(Resource.Id.btn_inc);
            var txtQty     = view.FindViewById<SmartEditText>(Resource.Id.txtQty);
            var image      = view.FindViewById<ImageView>(Resource.Id.image);
            txtName.Text = item.Name;

            // A quantity of zero or less leaves the field's current text as it is.
            if (item.Qty > 0)
            {
                txtQty.Text = item.Qty.ToCurrencyString(2);
                // Puts the cursor after the last character, so typing adds to the end.
                txtQty.SetSelection(txtQty.Text.Length);
            }

            if (item.ImageUrl != null)
            {
                // Only exceptions thrown while the load is being set up are caught here; the
                // loading picture is shown while the image downloads.
                try
                {
                    var urlForImage = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
                    FFImageLoading.ImageService.Instance.LoadUrl(urlForImage).LoadingPlaceholder("loading.png", ImageSource.Url).Into(image);
                }
                catch
                {
                    image.SetImageResource(Resource.Drawable.no_image);
                }
            }
            else
            {
                image.SetImageResource(Resource.Drawable.no_image);
            }

            // The guard keeps each button view to one click handler, even when GetView fills the
            // same view again.
            if (!btnDec.HasOnClickListeners)
                btnDec.Click += (a, b) =>
                {
                    try
                    {
                            // Appending string.Empty turns null text into an empty string before
                            // it is converted.
                            var qty = Conversion.ConvertObjectToDecimal(txtQty.Text + string.Empty);

                            // Values at or below 1 become 0, never negative: 3 becomes 2, 1
                            // becomes 0, 0.5 becomes 0.
                            if (qty <= 1)
                            {
                                qty = 0;
                            }
                            else
                            {
                                qty = qty - 1;
                            }

                            txtQty.Text = qty.ToCurrencyString(2);
                            txtQty.SetSelection(txtQty.Text.Length);
                    }
                    catch (Exception ex)
                    {
                        // Any conversion failure is shown as an error dialog with a fixed caption,
                        // and the text stays as it was.
                        UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                    }
                };

            // Sets the model to zero first, then updates the text, which also fires
            // AfterTextChanged.
            btnDec.LongClick += (a, b) =>
            {
                try
                {
                    item.Qty    = 0;
                    txtQty.Text = item.Qty.ToCurrencyString(2);
                    txtQty.SetSelection(txtQty.Text.Length);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                }
            };


            if (!btnInc.HasOnClickListeners)
                btnInc.Click += (a, b) =>
                {
                    try
                    {
                        // Adds one to the parsed text, e.g. 2 becomes 3; the item changes only
                        // through AfterTextChanged.
                        var qty = Conversion.ConvertObjectToDecimal(txtQty.Text);
                        qty += 1;
                        txtQty.Text = qty.ToCurrencyString(2);
                        txtQty.SetSelection(txtQty.Text.Length);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                    }
                };

            // Every text change parses the text into item.Qty and passes the row position to the
            // listener, if one is set.
            txtQty.AfterTextChanged += (a, b) =>
            {
                try
                {
                    item.Qty = Conversion.ConvertObjectToDecimal(txtQty.Text);
                    _refreshButtonListener?.OnRefreshButtonClickListener(position);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                }
            };

            return view;
        }

        /// <summary>
        /// All rows share one layout.
        /// </summary>
        public override int ViewTypeCount
            => 1;

        /// <summary>
        /// ItemViewTypeIgnore tells the list not to hand these rows back for reuse, so convertView
        /// is normally null and each row is inflated fresh.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return AdapterView.ItemViewTypeIgnore;
        }

        /// <summary>
        /// Replaces any earlier listener; passing null turns reporting off.
        /// </summary>
        public void SetRefreshButtonListener(IRefreshButtonListener listener)
        {
            _refreshButtonListener = listener;
        }
    }
}
