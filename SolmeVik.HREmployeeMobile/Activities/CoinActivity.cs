/*
 * Shows one employee's coin balance on a portrait-only screen. InitControls finds the amount
 * label, the employee picker and its filter card, and wires the picker so that filling or clearing
 * it reruns LoadData. LoadData asks the business layer for EmployeeCoin rows filtered by the
 * picked employee key. It prints the first row's amount with two decimals, or 0.00 when no row
 * comes back. A failure is shown as an error message, and the loading indicator is closed on every
 * path.
 */
using System;
using System.Linq;

using Android.App;


using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using Android.Widget;
using Android.Content.PM;
using AndroidX.CardView.Widget;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Миний койн", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CoinActivity : BaseAppCompatActivity
    {
        SmartTextView txtCoinAmount;
        CardView llFilter;
        CodeEdit cdeEmployee;
        public CoinActivity()
        {
            LayoutName = "employee_coin";
        }
        /// <summary>
        /// Reads the picker's key and falls back to 0 when the picker holds none. LoadData builds
        /// its filter from this value, so a cleared picker queries EmployeePkId = 0.
        /// </summary>
        long EmployeePkId
        {
            get
            {
                return cdeEmployee.GetPkId() ?? 0;
            }
            set
            {
                cdeEmployee.PkId = value;
            }
        }
     
        public override void InitControls()
        {
            base.InitControls();
            txtCoinAmount = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCoinAmount");
            cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
            llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");

            cdeEmployee.CodeEditId = "MobileEmployee";

            cdeEmployee.Filled += CdeEmployeeCoinAmount_Filled;
            cdeEmployee.Cleared += CdeEmployeeCoinAmount_Cleared;
            HRMobileUtils.IsShowEmployeeFilter(llFilter, cdeEmployee);
        }
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The filter is a text condition built from the key, so key 42 gives
                    // "EmployeePkId = 42". Only the first matching row is used below.
                    var lstData = await businessLogic.GetAll<EmployeeCoin>("EmployeePkId = " + EmployeePkId.ToString(), "");
                    var obj = lstData.FirstOrDefault();
                    if(obj != null)
                    {
                        // N2 formats with two decimals and group separators in the current
                        // culture, so 1234.5 shows as 1,234.50 under an English culture.
                        txtCoinAmount.Text = string.Format("{0:N2}", obj.Amount);
                    }
                    else
                    {
                        txtCoinAmount.Text = "0.00";
                    }
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
            base.InitControls();
        }

        #region Filter
        void CdeEmployeeCoinAmount_Filled(object sender, EventArgs e)
        {
            LoadData();
        }
        void CdeEmployeeCoinAmount_Cleared(object sender, EventArgs e)
        {
            LoadData();
        }
        #endregion Filter
    }
}
