using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core.Services;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.Droid.Controls.Inherited;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using SolmeVik.Droid.Controls;


namespace SolmeVik.InvoiceMobile
{
	[Activity(Label = "Татгалзсан нэхэмжлэл")]
	public class IssuedInvCancelledActivity : DocumentListActivity
	{
		#region Controls

		private CodeEdit cdeCustomer;
		private SmartTextView txtTotalQty;
		private SmartTextView txtTotalAmount;
		private SmartButton btnFilter;

		#endregion Controls

		private long organizationPkId;

		public IssuedInvCancelledActivity() : base()
		{
			LayoutName = @"receivedinvoice_list";
			ActivityId = @"InvoiceDocumentListIM";
		}

		public override void InitControls()
		{
			try
			{
				base.InitControls();
				cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
				txtTotalQty = FindViewById<SmartTextView>(Resource.Id.txtTotalQty);
				txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
				btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);
				
				btnFilter.SetBackgroundTint("@color/brandColor");

				cdeCustomer.SolmeVik.CodeEditId = @"CustomerIM";
				cdeCustomer.SolmeVik.Criteria = $@"OrganizationPkId = {InvoiceMobile.BusinessLogic.InvoiceUtils.CurrentOrganization.PkId}";
			}
			catch (Exception ex)
			{
				Droid.Controls.UserInterfaceUtils.ShowError(this, ex, @"Алдаа");
			}
		}

        protected async override void LoadData()
		{
			try
			{
				Droid.Controls.UserInterfaceUtils.ShowLoading(this);
				using (var businessLogic = new InvoiceMobileBusinessLogic())
				{
					var list = await businessLogic.GetInvoiceCancelledList(dteFilterDate.BeginDate, dteFilterDate.EndDate, cdeCustomer.PkId);
					if (list != null)
					{
						var adapter = new InvoiceDocumentPaidAdapter(this, list);
						lvDocument.Adapter = adapter;
						adapter.NotifyDataSetChanged();
						adapter.NotifyDataSetInvalidated();
						adapter.SetActionButtonListener(this);

						txtTotalQty.Text = $@"{Tools.QtyToText(list.Sum(a => a.TotalQty))}";
						txtTotalAmount.Text = $@"{Tools.AmountToText(list.Sum(a => a.TotalAmount))}";
					}
				}
			}
			catch (Exception ex)
			{
				Droid.Controls.UserInterfaceUtils.ShowError(this, ex, @"Алдаа");
			}
			finally
			{
				Droid.Controls.UserInterfaceUtils.CloseLoading();
			}
		}
	}
}
