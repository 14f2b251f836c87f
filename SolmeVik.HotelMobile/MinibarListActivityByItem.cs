/*
 * Shows minibar rows in a grid, filtered by a date range, a room and an item, with rows grouped by
 * document number and a totals row. InitControls moves the filter panel into an expandable control
 * and wires the refresh button to LoadData. LoadData reads the three filters, fetches rows through
 * HotelMobileBusinessLogic and sets them as the grid's ItemsSource. InitGridColumns defines the
 * columns, grouping and summaries, and hooks the row-height handler. The filter fields are shared
 * state: InitControls must assign them before any refresh can reach LoadData.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using System;

namespace SolmeVik.HotelMobile
{
	[Activity(Label = "Минибарны жагсаалт")]
	public class MinibarListActivityByItem : BaseDocumentListActivity
	{
		/// <summary>
		/// Filter controls that LoadData reads on every refresh; they are null until InitControls
		/// has run.
		/// </summary>
		SmartDateView dteFilter;
		CodeEdit cdeRoom;
		CodeEdit cdeItem;

		public MinibarListActivityByItem() : base()
		{
			LayoutName = "minibar_document_list";
			ActivityId = "MinibarListByItem";
		}

		/// <summary>
		/// Өгөгдөлтэй ажиллагч UI-д шилжүүлж байгаа хэсэг.
		/// </summary>
		public override void InitControls()
		{
			base.InitControls();

			var llFilterButtons = FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilterButtons);
			var llFilter = FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilter);
			var ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
			var btnRefresh = FindViewById<SmartButton>(Resource.Id.btnRefresh);

			cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
			cdeItem = FindViewById<CodeEdit>(Resource.Id.cdeItem);

			cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

			cdeItem.SolmeVik.CodeEditId = "MobileItem";

			dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);

			// llFilter is detached from its layout parent so it can be handed to the expandable
			// control, because an Android view can belong to only one parent at a time.
			llFilterButtons.RemoveView(llFilter);

			llFilter.Visibility = Android.Views.ViewStates.Visible;
			ecFilter.SetContentLayout(llFilter);

			btnRefresh.Click += (s, e) =>
			{
				// On each refresh the filter panel collapses unless the user has pinned it open.
				ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
				LoadData();
			};
		}

		protected override IDocumentBusinessLogic GetBusinessLogic()
		{
			return new DocumentBusinessLogic();
		}
		
		/// <summary>
		/// Because this is async void, every failure is caught here: an error message is shown, and
		/// the finally block closes the loading indicator on both success and failure. The business
		/// logic object is disposed only after the awaited fetch completes.
		/// </summary>
		protected override async void LoadData()
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				using (var businessLogic = new HotelMobileBusinessLogic())
				{
					GridControl.ItemsSource = await businessLogic.GetMinibarListMobileByItem(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId, cdeItem.PkId);
				}

				// Refreshes the grid view after the new source is assigned so the rows, groups and
				// totals are redrawn.
				GridControl.View.Refresh();
			}
			catch (Exception e)
			{
				UserInterfaceUtils.ShowError(this, e, "Өгөгдлийг татах боломжгүй байна.");
			}
			finally
			{
				UserInterfaceUtils.CloseLoading();
			}
		}

		protected override void InitGridColumns()
		{
			base.InitGridColumns();

			// DocumentNumber is added with a different flag from the other columns, and the
			// grouping below uses it as the group key.
			GridUtils.AddColumn(GridControl, "DocumentNumber", "Баримтын дугаарлалт", false, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.String);
			GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.String);
			GridUtils.AddColumn(GridControl, "ItemName", "Бараа", true, Syncfusion.SfDataGrid.ColumnSizer.LastColumnFill).MinimumWidth = 100;
			GridUtils.AddColumn(GridControl, "Qty", "Тоо", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Double);
			GridUtils.AddColumn(GridControl, "Price", "Үнэ", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Double);
			GridUtils.AddColumn(GridControl, "Amount", "Дүн", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.Double);
			
			// Rows are grouped only by DocumentNumber, and each caption shows the key and the row
			// count, so a document with three rows reads "D-7 : 3".
			GridControl.GroupingMode = Syncfusion.SfDataGrid.GroupingMode.Single;
			GridControl.GroupCaptionTextFormat = "{Key} : {ItemsCount}";
			GridControl.AllowGroupExpandCollapse = true;
			GridControl.GroupColumnDescriptions.Add(new Syncfusion.SfDataGrid.GroupColumnDescription()
			{
				ColumnName = "DocumentNumber"
			});

			GridControl.QueryRowHeight += GridControl_QueryRowHeight;			

			// Table-wide totals sum Qty, Price and Amount over all collection items. The format
			// "##,##0.##" prints 1234.5 as "1,234.5" and 3 as "3".
			var gridSummaryRow = new Syncfusion.SfDataGrid.GridTableSummaryRow();
			gridSummaryRow.Title = "Нийт: ";
			gridSummaryRow.ShowSummaryInRow = false;
			gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn()
			{
				Name = "Qty",
				MappingName = "Qty",
				Format = "{Sum:##,##0.##}",
				SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
				SummaryMode = Syncfusion.Data.DataReflectionMode.CollectionItems
			});
			gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn()
			{
				Name = "Price",
				MappingName = "Price",
				Format = "{Sum:##,##0.##}",
				SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
				SummaryMode = Syncfusion.Data.DataReflectionMode.CollectionItems
			});
			gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn()
			{
				Name = "Amount",
				MappingName = "Amount",
				Format = "{Sum:##,##0.##}",
				SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
				SummaryMode = Syncfusion.Data.DataReflectionMode.CollectionItems
			});
			GridControl.TableSummaryRows.Add(gridSummaryRow);
		}

		/// <summary>
		/// Every row except index 0 gets a computed height: all six columns are passed in
		/// ExcludeColumns to GetRowHeight, and Handled tells the grid to use e.Height. Row 0 keeps
		/// its default height.
		/// </summary>
		private void GridControl_QueryRowHeight(object sender, Syncfusion.SfDataGrid.QueryRowHeightEventArgs e)
		{
			if (e.RowIndex != 0)
			{
				var options = new Syncfusion.SfDataGrid.GridRowSizingOptions();
				options.ExcludeColumns.Add("DocumentNumber");
				options.ExcludeColumns.Add("RoomId");
				options.ExcludeColumns.Add("ItemName");
				options.ExcludeColumns.Add("Qty");
				options.ExcludeColumns.Add("Price");
				options.ExcludeColumns.Add("Amount");
				e.Height = GridControl.GetRowHeight(e.RowIndex, options);
				e.Handled = true;
			}
		}
	}
}
