using System;
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.Droid.Controls.Inherited;

namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// These configuration changes keep the activity alive on rotation or keyboard toggling, so the
    /// grid is not rebuilt and the data is not fetched again.
    /// </summary>
    [Activity(Label = "Үйлчилгээний дэлгэрэнгүй", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class CheckinServiceDetailActivity : BaseAppCompatActivity
    {
        private GridControl gridControl;
        private long checkInHeaderPkId;
        private string serviceType;

        public CheckinServiceDetailActivity()
        {
            LayoutName = "checkin_service_detail";
            ActivityId = "CheckinServiceDetailActivity";
        }

        /// <summary>
        /// Columns must exist before LoadData sets ItemsSource. Their mapping names are the
        /// property names the grid binds to in each returned row.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            gridControl = this.FindViewById<GridControl>(Resource.Id.gridControl);

            GridUtils.AddColumn(this.gridControl, "DocumentNumber", "Баримтын дугаар", true);
            GridUtils.AddColumn(this.gridControl, "DocumentDate", "Огноо", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.DateTime);
            GridUtils.AddColumn(this.gridControl, "ItemName", "Нэр", true);
            GridUtils.AddColumn(this.gridControl, "Qty", "Тоо", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Number);
            GridUtils.AddColumn(this.gridControl, "Price", "Үнэ", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Number);
            GridUtils.AddColumn(this.gridControl, "Amount", "Дүн", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Number);

            // Both extras are read after the columns are added and before LoadData, which passes
            // them as query arguments.
            checkInHeaderPkId = this.Intent.GetObject<long>("CheckInHeaderPkId");
            serviceType = this.Intent.GetObject<string>("ServiceType");

            LoadData();
        }

        /// <summary>
        /// This is async void, so nothing awaits it and errors must be caught here. Finally closes
        /// the loading indicator on success and on failure.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    gridControl.ItemsSource = await businessLogic.GetServiceDetail(checkInHeaderPkId, serviceType);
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
        }
    }
}
