/*
 * Binds food items to rows that show a name, an image and an editable quantity, and writes each
 * edit back into the item. The quantity text field carries every change. The minus and plus
 * buttons rewrite its text, and its after-text-changed handler parses that text into item.Qty and
 * passes the row position to the optional refresh listener. Each position is its own view type, so
 * a recycled view only comes back to the position it was built for. That is why handlers attached
 * at first inflation keep pointing at the right item.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using Exception = System.Exception;

namespace SolmeVik.HREmployeeMobile
{
    public class ApproveFoodOrderAdapter : BaseAdapter<FoodMenu>
    {
        /// <summary>
        /// Stored by reference rather than copied, so quantity edits change the FoodMenu objects in
        /// the caller's list.
        /// </summary>
        private List<FoodMenu> items;
        private Activity context;
        /// <summary>
        /// Stays null until SetRefreshButtonListener is called; while null, edits still update
        /// item.Qty but nobody is notified.
        /// </summary>
        private IRefreshButtonListener refreshButtonListener;
        public ApproveFoodOrderAdapter(Activity context, List<FoodMenu> items)
        {
            this.context = context;
            this.items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override FoodMenu this[int position]
        {
            get
            {
                return items[position];
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];

            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.listitem_approvefoodorder, null);

            var tvFoodName = view.FindViewById<TextView>(Resource.Id.tvFoodName);
            var btnMinus = view.FindViewById<ImageButton>(Resource.Id.imgBtnClearQty);
            var btnPlus = view.FindViewById<ImageButton>(Resource.Id.imgBtnPlusQty);
            var txtQty = view.FindViewById<SmartEditText>(Resource.Id.etQty);
            var ivImage = view.FindViewById<ImageView>(Resource.Id.ivFoodImage);

            tvFoodName.Text = item.Name;
            // A quantity of zero or less leaves the field's text as the layout or an earlier edit
            // left it.
            if (item.Qty > 0)
            {
                txtQty.Text = Conversion.ToCurrencyString(item.Qty);
                // Moves the cursor to the end of the text so further typing appends.
                txtQty.SetSelection(txtQty.Text.Length);
            }
            if (item.ImageUrl != null)
            {
                try
                {

                    // The image address is plain http, built from the current connection's
                    // application server and port followed by the item's relative image path.
                    var file = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                    ApplicationController.CurrentConnectionInfo.ApplicationPort, item.ImageUrl);

                    ImageService.Instance.LoadUrl(file)
                        .LoadingPlaceholder("loading.png", FFImageLoading.Work.ImageSource.Filepath)
                        .Into(ivImage);
                }
                catch
                {

                    // Exceptions raised while building the address or starting the load fall back
                    // to the no-image drawable.
                    ivImage.SetImageResource(Resource.Drawable.noimage);
                }
            }
            else
                ivImage.SetImageResource(Resource.Drawable.noimage);
            // Checking HasOnClickListeners keeps a reused view from collecting a second Click
            // handler.
            if (!btnMinus.HasOnClickListeners)
            {
                btnMinus.Click += (object sender, EventArgs e) =>
                {
                    try
                    {
                        // Steps down by one but never below zero: "3" becomes 2, while "1" or
                        // "0.5" becomes 0.
                        var value = Conversion.ConvertObjectToDecimal(txtQty.Text + string.Empty);
                        if (value <= 1)
                        {
                            value = 0;
                        }
                        else
                        {
                            value--;
                        }
                        txtQty.Text = Conversion.ToCurrencyString(value);
                        txtQty.SetSelection(txtQty.Text.Length);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                    }
                };
            }
            // Attached only when the view is first inflated. Writing the text afterwards fires
            // AfterTextChanged, which parses the zero back into item.Qty and notifies the
            // listener.
            if (convertView == null)
            btnMinus.LongClick += (object sender, View.LongClickEventArgs e) =>
            {
                try
                {
                    item.Qty = 0;
                    txtQty.Text = Conversion.ToCurrencyString(item.Qty);
                    txtQty.SetSelection(txtQty.Text.Length);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                }
            };

            if (!btnPlus.HasOnClickListeners)
            {
                btnPlus.Click += (object sender, EventArgs e) =>
                {
                    var i = 0;
                    try
                    {
                        if (i > 1)
                        {
                            return;
                        }
                        // Steps up by one, e.g. "2" becomes 3; the new text reaches item.Qty
                        // through the AfterTextChanged handler.
                        var value = Conversion.ConvertObjectToDecimal(txtQty.Text);
                        value = value + 1;
                        txtQty.Text = Conversion.ToCurrencyString(value);
                        txtQty.SetSelection(txtQty.Text.Length);

                        i++;

                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                    }
                };
            }

            // Every text change, whether typed or from a button, is parsed into item.Qty and
            // reported with this row's position; parse errors go to ShowError.
            if (convertView == null)
            txtQty.AfterTextChanged += (object sender, Android.Text.AfterTextChangedEventArgs e) =>
            {
                try
                {
                    item.Qty = Conversion.ConvertObjectToDecimal(txtQty.Text);
                    if(refreshButtonListener != null)
                    {
                        refreshButtonListener.OnRefreshButtonClickListener(position);
                    }
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                }
            };

            return view;
        }
        public override int ViewTypeCount
        {
            get
            {
                // Android needs at least one view type, so an empty list still reports 1.
                return Math.Max(1, Count);
            }
        }
        public override int GetItemViewType(int position)
        {
            // Making the position the view type pairs with ViewTypeCount to give each row its own
            // view type.
            return position;
        }
        public void SetRefreshButtonListener(IRefreshButtonListener listener)
        {
            refreshButtonListener = listener;
        }

    }
}
