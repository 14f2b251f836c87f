/*
 * Shows two QR codes in a two-tab view: one encodes the signed-in user's Id, the other a vCard
 * built from contact data fetched through the business logic. InitControls finds the views, moves
 * llEmployee and llBusiness into the tabs, styles the selection indicator and then calls LoadData
 * itself. LoadData draws the Id code first and the vCard code only after the await returns.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Syncfusion.Android.TabView;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using Android.Graphics;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "QR код", ScreenOrientation = ScreenOrientation.Portrait)]
    public class QrCodeActivity : BaseAppCompatActivity
    {
        #region Controls
        private SfTabView sfTabView;
        private ImageView imgQrEmployee;
        private ImageView imgQrBusiness;
        private LinearLayout llEmployee;
        private LinearLayout llBusiness;
        #endregion

        #region Constructor
        public QrCodeActivity()
        {
            LayoutName = "qr_view";
        }
        #endregion

        #region Event have controlled
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                #region Хэрэглэгчийн интерфэйсээс олдох контролыг эндээс олно
                this.sfTabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");
                this.imgQrEmployee = ResourcesUtils.FindViewById<ImageView>(this, "imgQrEmployee");
                this.imgQrBusiness = ResourcesUtils.FindViewById<ImageView>(this, "imgQrBusiness");
                this.llEmployee = ResourcesUtils.FindViewById<LinearLayout>(this, "llEmployee");
                this.llBusiness = ResourcesUtils.FindViewById<LinearLayout>(this, "llBusiness");
                // Both layouts are made visible before becoming tab content, where the tab view
                // decides which one shows.
                this.llEmployee.Visibility = this.llBusiness.Visibility = ViewStates.Visible;
                #endregion

                // Two headers, matching the two items added below, so both titles show at once.
                this.sfTabView.VisibleHeaderCount = 2;
                this.sfTabView.Items.Add(new SfTabItem()
                {
                    TitleFontColor = ControlUtils.BrandColor,
                    SelectionColor = ControlUtils.BrandColor,
                    Title = "Ажилтны QR",
                    Content = this.llEmployee
                });
                this.sfTabView.Items.Add(new SfTabItem()
                {
                    TitleFontColor = ControlUtils.BrandColor,
                    SelectionColor = ControlUtils.BrandColor,
                    Title = "Бизнес QR",
                    Content = this.llBusiness
                });
                // TabIndicator ийн өнгө болон байрлалыг тохиргоно.
                SelectionIndicatorSettings indicatorSettings = new SelectionIndicatorSettings();
                // The indicator is a 1-unit line in the brand color under the selected title,
                // matching the title and selection colors above.
                indicatorSettings.Color = ControlUtils.BrandColor;
                indicatorSettings.Position = SelectionIndicatorPosition.Bottom;
                indicatorSettings.StrokeThickness = 1;
                this.sfTabView.SelectionIndicatorSettings = indicatorSettings;
                // LoadData runs only if all setup above succeeded; an earlier exception goes to
                // the catch and no QR code is drawn.
                this.LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Generated before the await, so the employee code is shown even when the contact
                // fetch below fails.
                this.imgQrEmployee.SetImageBitmap(HRMobileUtils.GenerateQr(((BaseInfoEntity)ApplicationController.CurrentUser).Id));
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // If this returns null, reading its fields below throws and the catch shows
                    // the load error, leaving the business tab without an image.
                    EmployeeContactInfo contactInfo = await businessLogic.GetEmpoyeeContactInfo();
                    // Builds vCard 3.0 text with CRLF line breaks; for Name A and ParentName B it
                    // gives N:B;A;;; and FN:A B. Null fields interpolate as empty strings.
                    string contactInfoString =
                    $"BEGIN:VCARD " +
                    $"\r\nVERSION:3.0" +
                    $"\r\nN:{contactInfo.ParentName};{contactInfo.Name};;;" +
                    $"\r\nFN:{contactInfo.Name} {contactInfo.ParentName}" +
                    $"\r\nTEL;TYPE=CELL:{contactInfo.PrivateMobile}" +
                    $"\r\nTEL;TYPE=WORK:{contactInfo.WorkPhone}" +
                    $"\r\nEMAIL;TYPE=HOME:{contactInfo.PrivateEmail}" +
                    $"\r\nEMAIL;TYPE=WORK:{contactInfo.WorkEmail}" +
                    $"\r\nORG:{contactInfo.OrganizationName};{contactInfo.DepartmentName}" +
                    $"\r\nTITLE:{contactInfo.PositionName}" +
                    $"\r\nEND:VCARD";
                    // The full vCard text becomes the content of the business QR image.
                    this.imgQrBusiness.SetImageBitmap(HRMobileUtils.GenerateQr(contactInfoString));
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the indicator on both success and failure.
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion

    }
}
