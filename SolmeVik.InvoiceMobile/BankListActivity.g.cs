using System;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core.Services;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using Android.Support.Design.Widget;


namespace SolmeVik.InvoiceMobile
{
	[Activity(Label = "Банкны жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class BankListActivity : BaseInfoListViewActivity<Bank>
	{
    	#region Controls
    	#endregion Controls

        public BankListActivity() : base()
        {
            ActivityId = @"BankList";
            ListModelName = @"Bank";
            LayoutName = @"infolist";
            ModelName = @"Bank";
            EntryFormType = typeof(BankActivity);
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                FloatingActionButton floatingBtnAdd = FindViewById<FloatingActionButton>(Resource.Id.floatingBtnAdd);
                Window.SetSoftInputMode(SoftInput.StateHidden);
                floatingBtnAdd.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Droid.Controls.UserInterfaceUtils.ShowError(this, ex, @"Алдаа");
            }
        }
    }
}
