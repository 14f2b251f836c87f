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
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Core.Services;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using Android.Views.InputMethods;
using SolmeVik.Droid.Controls;


namespace SolmeVik.InvoiceMobile
{
	[Activity(Label="Банкны мэдээлэл", ConfigurationChanges = ConfigChanges.Orientation|ConfigChanges.ScreenSize|ConfigChanges.KeyboardHidden, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
	public class BankActivity : BaseInfoActivity
	{
		#region Controls
		private ImageView imgSignature;
		
		private SmartButton btnSave;
		private SmartButton btnGallery;
		private Dialog imageChoosePopUp;
		
		private SmartEditText txtId;
		
		
		private SmartEditText txtName;
		#endregion Controls

		public static readonly int pickImageId = 1000;
		
		
		Bitmap bitmapImage;
		Android.Net.Uri filePath;

		public BankActivity() : base() 
		{
			ActivityId = @"BankList";
			LayoutName = @"add_employee";
			ModelName = @"Bank";
			ModelType = typeof(Bank);
		}
		
				public override void InitControls() 
		{
			base.InitControls();
			
			imgSignature = FindViewById<ImageView>(Resource.Id.imgSignature);
			
			btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
			
			txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
			
			
			txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
			
			
			imgSignature.Click += imgSignature_Click;
		}

		private void imgSignature_Click(object sender, EventArgs e)
		{
			imageChoosePopUp = new Android.App.Dialog(this);
			imageChoosePopUp.SetContentView(Resource.Layout.image_choosedialog);
			imageChoosePopUp.Window.SetSoftInputMode(SoftInput.AdjustResize);
			imageChoosePopUp.Window.SetGravity(GravityFlags.Bottom);
			imageChoosePopUp.Window.SetLayout(-1, -2);
			imageChoosePopUp.Show();

			btnGallery = imageChoosePopUp.FindViewById<SmartButton>(Resource.Id.btnGallery);
			btnGallery.SetBackgroundTint("@color/brandColor");
			btnGallery.Click += BtnGallery_Click;
		}

		private void BtnGallery_Click(object sender, EventArgs e)
		{
			try
			{
				Intent = new Intent();
				Intent.SetType("image/*");
				Intent.SetAction(Intent.ActionGetContent);
				StartActivityForResult(Intent.CreateChooser(Intent, @"Зураг сонгох"), pickImageId);
			}
			catch (Exception ex)
			{
				Droid.Controls.UserInterfaceUtils.ShowError(this, ex, @"Өгөгдлийг татах боломжгүй байна.");
			}
			finally
			{
				Droid.Controls.UserInterfaceUtils.CloseLoading();
			}
		}

		[Obsolete]
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if ((requestCode == pickImageId) && (resultCode == Result.Ok) && (data != null) && (data.Data != null))
			{
				if ((int)Android.OS.Build.VERSION.SdkInt < 28)
				{
					bitmapImage = ResizeBitmap(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
					imgSignature.SetImageBitmap(bitmapImage);
				}
				else
				{
					ImageDecoder.Source source = ImageDecoder.CreateSource(ContentResolver, data.Data);
					bitmapImage = ResizeBitmap(ImageDecoder.DecodeBitmap(source));
					imgSignature.SetImageBitmap(bitmapImage);
				}
			}
		}

        protected override void FillControls()
        {
            base.FillControls();
			var model = Model as Bank;
			if (model.Picture != null)
			{
				bitmapImage = ResourcesUtils.Base64ToBitmap(Convert.ToBase64String(model.Picture));
				imgSignature.SetImageBitmap(bitmapImage);
			}
        }

        protected override void FillModel() 
		{try{
			base.FillModel();
			
			var model = (Bank)Model;
			if (bitmapImage != null)
			{
				var imgBase64 = ResourcesUtils.BitmapToBase64(bitmapImage);
				model.Picture = Convert.FromBase64String(imgBase64);
			}
			else
			{
				model.Picture = null;


			}
			}catch(Exception ex){
				Droid.Controls.UserInterfaceUtils.ShowError(this,ex,@"Алдаа");
			}
		}
		
		private Bitmap ResizeBitmap(Bitmap bitmapImage)
		{
			int IMAGE_MAX_SIZE = 400;
            if (bitmapImage.Width > IMAGE_MAX_SIZE)
            {
                decimal scale = (decimal)IMAGE_MAX_SIZE / (decimal)bitmapImage.Width;
                int newHeight = (int)((decimal)bitmapImage.Height * scale);
                return Bitmap.CreateScaledBitmap(bitmapImage, IMAGE_MAX_SIZE, newHeight, true);
            }
			return bitmapImage;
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
