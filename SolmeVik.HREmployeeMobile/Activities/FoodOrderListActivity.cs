/*
 * Shows the food orders for the date chosen in a date editor, with tags that filter the grid by
 * food. LoadData fetches the orders for OrderDate, keeps them in foodOrders, builds an "All" tag
 * plus one tag per food, and passes the full list to RefreshData. Selecting a tag filters
 * foodOrders in memory and calls RefreshData again, so nothing is fetched again until the date
 * changes. RefreshData switches between the grid and an empty-state image.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Widget;
using Android.Views;
using Android.Content.PM;
using Android.App;

using Syncfusion.SfDataGrid;

using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;

namespace SolmeVik.HREmployeeMobile.Activities
{
	[Activity(Label = "Хоол захиалгын жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class FoodOrderListActivity : BaseAppCompatActivity
	{
		public FoodOrderListActivity()
		{
			LayoutName = "food_order_list";
		}

		/// <summary>
		/// Orders last fetched for the current date; tag selection filters this list instead of
		/// calling the server again.
		/// </summary>
		private List<FoodOrderListModel> foodOrders;
		private List<SmartTagModel> tagList;

		SmartDateEdit dteFilter;
		SmartTagCollection smartTagCollection;
		GridControl gridControl;
		SmartImageView imgNull;

		public override void InitControls()
		{
			base.InitControls();
			dteFilter = FindViewById<SmartDateEdit>("dteFilter");
			smartTagCollection = FindViewById<SmartTagCollection>("smartTagCollection");
			gridControl = FindViewById<GridControl>("gridControl");
			imgNull = FindViewById<SmartImageView>("imgNull");

			Window.SetSoftInputMode(SoftInput.StateHidden); // Hide the keyboard

			// Columns bind by property name to FoodOrderListModel; the FoodQty name must match the
			// summary column below.
			GridUtils.AddColumn(gridControl, "EmployeeName", "Ажилтан", true, ColumnSizer.Star, GridFieldType.TextField).MinimumWidth = 120;
			GridUtils.AddColumn(gridControl, "FoodName", "Хоол", true, ColumnSizer.Star, GridFieldType.TextField).MinimumWidth = 100;
			GridUtils.AddColumn(gridControl, "FoodQty", "Тоо", true, ColumnSizer.SizeToCells, GridFieldType.NumericTextBox).MinimumWidth = 100;

			// Summary row at the top that shows only the FoodQty total. For example, quantities 2,
			// 1 and 3 show "Нийт: 6".
			GridTableSummaryRow summaryRow = new GridTableSummaryRow();
			summaryRow.ShowSummaryInRow = false;
			summaryRow.Position = Syncfusion.SfDataGrid.Position.Top;
			summaryRow.SummaryColumns.Add(new GridSummaryColumn()
			{
				Name = "FoodQty",
				MappingName = "FoodQty",
				Format = "Нийт: {Sum:#.##}",
				SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate
			});
			gridControl.TableSummaryRows.Add(summaryRow);
			gridControl.QueryRowHeight += GridControl_QueryRowHeight;

			smartTagCollection.ShowCount = true;
			smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;
			// Every date change triggers a full reload, which also resets the tag selection to
			// "All".
			dteFilter.EditValueChanged += (a, b) =>
			{
				LoadData(); // Өгөгдөл татах
			};

			LoadData();
		}

		private DateTime OrderDate
		{
			get { return dteFilter.DateTime; }
			set { dteFilter.EditValue = value; }
		}

		protected async override void LoadData()
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				foodOrders = new List<FoodOrderListModel>();
				using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
				{
					foodOrders = await businessLogic.GetFoodOrderList(OrderDate);
				}

				tagList = new List<SmartTagModel>();
				// The "All" tag has Id "All", which the tag handler checks so that it skips
				// filtering. Its count is the number of order rows.
				tagList.Add(new SmartTagModel() { Name = "Бүх", Id = "All", Count = foodOrders.Count });

				// Groups rows by FoodPkId and reuses FoodQty to hold the number of rows for each
				// food, not the sum of their quantities. For example, rows for foods 5, 5 and 7
				// give tags with counts 2 and 1.
				var lstFoodOrderTags = foodOrders.GroupBy(a => a.FoodPkId).Select(b => new FoodOrderListModel() { FoodPkId = b.First().FoodPkId, FoodName = b.First().FoodName, FoodQty = b.Count() });
				foreach (var foodOrderTag in lstFoodOrderTags)
				{
					SmartTagModel tag = new SmartTagModel() { Id = foodOrderTag.FoodPkId.ToString(), Name = foodOrderTag.FoodName, Count = foodOrderTag.FoodQty };
					tagList.Add(tag);
				}

				// Index 0 is the "All" tag, so after each load the selected tag matches the
				// unfiltered grid.
				smartTagCollection.ListSource = tagList;
				smartTagCollection.SelectedItemIndex = 0;
				smartTagCollection.RefreshData();

				RefreshData(foodOrders);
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

		private void RefreshData(List<FoodOrderListModel> lstData)
		{
			// A null or empty list hides the grid and shows imgNull in its place.
			if (lstData == null || lstData.Count < 1)
			{
				gridControl.ItemsSource = null;
				gridControl.Refresh();
				gridControl.Visibility = ViewStates.Gone;
				imgNull.Visibility = ViewStates.Visible;
				return;
			}

			gridControl.ItemsSource = lstData;
			gridControl.Refresh();
			gridControl.Visibility = ViewStates.Visible;
			imgNull.Visibility = ViewStates.Gone;
		}

		private void SmartTagCollection_CurrentItemSelected(object sender, int position)
		{
			try
			{
				// The selected tag is read from sender. Its Id holds FoodPkId as a string, which
				// is converted back to long for the comparison.
				var tagData = sender as SmartTagModel;
				var selectedId = tagData.Id;

				List<FoodOrderListModel> dataFiltered = new List<FoodOrderListModel>();
				if (selectedId != "All")
					dataFiltered = foodOrders.Where(a => a.FoodPkId == Convert.ToInt64(selectedId)).ToList();
				else
					dataFiltered = foodOrders;

				RefreshData(dataFiltered);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Aldaa.");
			}
		}

		private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
		{
			// Row 0 keeps the grid's default height. Other rows are sized to their content, and
			// the FoodQty column is left out of the measurement.
			if (e.RowIndex != 0)
			{
				GridRowSizingOptions options = new GridRowSizingOptions();
				options.ExcludeColumns.Add("FoodQty");
				e.Height = gridControl.GetRowHeight(e.RowIndex, options);
				e.Handled = true;
			}
		}
	}
}
