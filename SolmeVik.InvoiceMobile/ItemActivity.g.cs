using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Net;
using SolmeVik.Droid.Core.Services;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using Android.Views.InputMethods;
using SolmeVik.Droid.Controls;


namespace SolmeVik.InvoiceMobile
{
	[Activity(Label="Барааны мэдээлэл", ConfigurationChanges = ConfigChanges.Orientation|ConfigChanges.ScreenSize|ConfigChanges.KeyboardHidden, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
	public class ItemActivity : BaseInfoActivity
	{
		#region Controls
		private SmartEditText txtBarcode;
		
		
		private SmartEditText txtId;
		
		
		private SmartEditText txtName;
		
		private SmartButton btnSave;
		private EditText txtSalePrice;
		#endregion Controls

		public ItemActivity() : base() 
		{
			ActivityId = @"ItemList";
			LayoutName = @"add_item";
			ModelName = @"Item";
			ModelType = typeof(Item);
		}
		
				public override void InitControls() 
		{
			base.InitControls();
			
			txtBarcode = FindViewById<SmartEditText>(Resource.Id.txtBarcode);
			
			
			txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
			
			
			txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
			
			
			btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
			
			btnSave.SetBackgroundTint("@color/brandColor");

			txtSalePrice = FindViewById<EditText>(Resource.Id.txtSalePrice);
			txtSalePrice.AddTextChangedListener(new CommaFormattingTextWatcher(txtSalePrice));
		}

		public static Action OnClosed { get; internal set; }

        protected override void FillControls()
        {
            base.FillControls();
			var model = Model as Item;
			txtSalePrice.Text = model.SalePrice;
			txtBarcode.Text = model.Barcode;
        }

        protected override void FillModel() 
		{try{
			base.FillModel();
			
			var model = (Item)Model;
			model.OrganizationPkId = InvoiceMobile.BusinessLogic.InvoiceUtils.CurrentOrganization.PkId;
			model.ItemGroupPkId = 1;
			model.ItemCategoryPkId = 1;
			model.BrandPkId = 1;
			model.Barcode = txtBarcode.Text;
    		model.SalePrice = txtSalePrice.Text;
    		model.ActiveStatus = @"Y";
    		model.Type = @"Inventory";
			}catch(Exception ex){
				Droid.Controls.UserInterfaceUtils.ShowError(this,ex,@"Алдаа");
			}
		}

        public override bool ValidateControls()
        {
            bool status = base.ValidateControls();
            if (status && txtId.Length() == 0)
            {
                status = false;
                Droid.Controls.UserInterfaceUtils.ShowWarning(this, @"Код хоосон байж болохгүй!", @"Анхааруулга");
            }
            else if (status && txtName.Length() == 0)
            {
                status = false;
                Droid.Controls.UserInterfaceUtils.ShowWarning(this, @"Нэр хоосон байж болохгүй!", @"Анхааруулга");
            }
            else if (status && txtSalePrice.Length() == 0)
            {
                status = false;
                Droid.Controls.UserInterfaceUtils.ShowWarning(this, @"Үнэ хоосон байж болохгүй!", @"Анхааруулга");
            }
            return status;
        }


		public override bool OnTouchEvent(MotionEvent e)
		{
			CloseKeyboard();
			return base.OnTouchEvent(e);
		}

		void CloseKeyboard()
		{
			var imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(this.Window.DecorView.WindowToken, 0);
		}
	}
}
