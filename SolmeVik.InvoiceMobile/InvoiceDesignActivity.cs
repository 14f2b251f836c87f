/*
 * Screen for choosing an invoice design. The BillDoc and BillDocEng check boxes report their state
 * to ChooseInvoice as EntityStatus YES or NO, together with a field name. ChooseInvoice has an
 * empty body in this class and is virtual. The choose button saves a Report through
 * InvoiceMobileBusinessLogic; on success it shows a confirmation and closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using System;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Нэхэмжлэхийн загвар")]
    public class InvoiceDesignActivity : BaseAppCompatActivity
    {
        private SmartButton btnChooseDesign;
        private CheckBox chkIsBillDoc;
        private CheckBox chkIsBillDocEng;
        private ImageView billDocumentEng;
        private ImageView billDocument;

        public InvoiceDesignActivity()
        {
            LayoutName = "invoicedesign_list";
            ActivityId = "InvoiceDesign";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                btnChooseDesign = FindViewById<SmartButton>(Resource.Id.btnChooseDesign);
                chkIsBillDoc = FindViewById<CheckBox>(Resource.Id.chkIsBillDoc);
                chkIsBillDocEng = FindViewById<CheckBox>(Resource.Id.chkIsBillDocEng);
                billDocument = FindViewById<ImageView>(Resource.Id.billDocument);
                billDocumentEng = FindViewById<ImageView>(Resource.Id.billDocumentEng);
                btnChooseDesign.SetBackgroundTint("@color/brandColor");
                btnChooseDesign.Click += BtnChooseDesign_Click;
                
                chkIsBillDoc.CheckedChange += (a, e) =>
                {
                    // Fires on every change, unchecking included, so the hook receives NO as well
                    // as YES.
                    this.ChooseInvoice("BillDoc", chkIsBillDoc.Checked ? EntityStatus.YES : EntityStatus.NO);
                };
                
                chkIsBillDocEng.CheckedChange += (a, e) =>
                {
                    this.ChooseInvoice("BillDocEng", chkIsBillDocEng.Checked ? EntityStatus.YES : EntityStatus.NO);
                };
                
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        private void BtnChooseDesign_Click(object sender, EventArgs e)
        {
            try
            {
                // Save is async void, so it returns at its first await and handles its own errors.
                // This catch only sees exceptions thrown before that point.
                Save();                
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        async void Save()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var data = new Report();

                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    await businessLogic.SaveReport(data);
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Таны загвар амжилттай хадгалагдлаа.", "Амжилттай.");
                // Finish runs only after a successful save. On error the catch shows a
                // could-not-save message and the screen stays open.
                this.Finish();

            }
            catch (Exception ex)
            {
                ex.ShowError(this, "Өгөгдлийг хадгалах боломжгүй байна.");
            }
            finally
            {
                // The loading indicator is closed on both success and failure.
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected virtual void ChooseInvoice(string fieldName, object value)
        {

        }
    }

}
