/*
 * Shows employees fetched through HREmployeeMobileBusinessLogic in two switchable layouts: a
 * Syncfusion grid grouped by department and a SmartGridView fed by an EmployeeListAdapter.
 * Filtering happens in layers. The search text narrows the full list into filteredListEmployee,
 * the department tag strip narrows that into departmentFilteredList, and the state tag strip
 * narrows that again before RefreshData rebinds both views. SetDepartmentCount and
 * SetEmployeeStateCount rebuild each tag strip with counts and chain into each other, keeping the
 * earlier selection when its tag still exists. Row taps, double taps and swipes fill one shared
 * detail dialog through GetDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.SfDataGrid;
using static Android.Provider.Settings;

namespace SolmeVik.HREmployeeMobile.Activities
{
/// <summary>
/// Android does not recreate the activity on rotation, resize or keyboard changes, so these do not
/// trigger a new LoadData.
/// </summary>
[Activity(Label = "Ажилтан", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
public class EmployeeAllListActivity : BaseAppCompatActivity
{
	/// <summary>
	/// Full list from the last load; the search filter always starts from this list.
	/// </summary>
	private List<Employees> employees;
	private IMenuItem viewGrid;
	private IMenuItem viewList;
	private Dialog dialogEmployeeInfo;
	private EmployeeListAdapter employeeAdapter;
	/// <summary>
	/// Output of the search filter and input to the department filter.
	/// </summary>
	private List<Employees> filteredListEmployee;
	/// <summary>
	/// Output of the department filter and input to the state filter.
	/// </summary>
	private List<Employees> departmentFilteredList;
	private SmartGridView sgvEmployee;
	private SearchView svEmployee;
	private SfDataGrid sdgEmployee;
	private LinearLayout llGridView;
	private LinearLayout llListView;
	private Button btnClose;
	private SmartTagCollection smartTagCollection;
	private SmartTextView txtParentName;
	private SmartTextView txtName;
	private SmartTextView txtPosition;
	private SmartTextView txtPhone;
	private SmartTextView txtMail;
	private SmartTextView txtId;
	private SmartTextView txtEmployeeState;
	private ImageView imgImage;
	private SmartTagCollection stcEmployeeState;
	/// <summary>
	/// "All" matches the Id of the first tag in each strip. These fields keep the chosen tag across
	/// strip rebuilds, so a new search or reload reapplies it.
	/// </summary>
	private string selectedState = "All";
	private string selectedDepartment = "All";
    private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;
    private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout2;
    public EmployeeAllListActivity()
	{
		LayoutName = "employee_lists";
	}
	protected override void InitToolBar(IMenu menu)
	{
		// Ids 0 and 1 are the values OnOptionsItemSelected branches on.
		viewGrid = menu.Add(0, 0, 0, "Грид");
		viewList = menu.Add(0, 1, 0, "Жагсаалт");

		viewGrid.SetShowAsAction(ShowAsAction.Never | ShowAsAction.IfRoom);
		viewList.SetShowAsAction(ShowAsAction.Never | ShowAsAction.IfRoom);

        int tintColor = Color.ParseColor("#ffffff");
		// Only one toggle is shown at a time, and at first that is the grid item.
		viewList.SetVisible(false); 
		// Each icon shows the layout the item switches to: item 0 carries the list icon and
		// reveals llListView.
		viewGrid.SetIcon(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.GetAlertDrawable(this, "list_view", 0, 96, 96, tintColor));
		viewList.SetIcon(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.GetAlertDrawable(this, "grid_view", 0, 90, 90, tintColor));
	}

	public override bool OnOptionsItemSelected(IMenuItem item)
	{
		// The layouts are looked up on every selection, not once in InitControls.
		llGridView = ResourcesUtils.FindViewById<LinearLayout>(this, "llGridView");
		llListView = ResourcesUtils.FindViewById<LinearLayout>(this, "llListView");
        // The base result is discarded, and false is returned for every item.
        base.OnOptionsItemSelected(item);

        // Item 0 switches to the list layout and swaps the visible toggle, so the menu always
        // offers the other view.
        if (item.ItemId == 0)
        {
                 
			llGridView.Visibility = ViewStates.Gone;
            llListView.Visibility = ViewStates.Visible;
			viewList.SetVisible(true);
			viewGrid.SetVisible(false);
        }
        if (item.ItemId == 1)
        {
			llGridView.Visibility = ViewStates.Visible;
			llListView.Visibility = ViewStates.Gone;
			viewList.SetVisible(false);			
            viewGrid.SetVisible(true);
        }
        return false;
    }

    public override void InitControls()
	{
		base.InitControls();

		sgvEmployee = ResourcesUtils.FindViewById<SmartGridView>(this, "sgvEmployee");
		svEmployee = ResourcesUtils.FindViewById<SearchView>(this, "svEmployee");
		sdgEmployee = ResourcesUtils.FindViewById<SfDataGrid>(this, "sdgEmployee");
		stcEmployeeState = ResourcesUtils.FindViewById<SmartTagCollection>(this, "stcEmployeeState");
		smartTagCollection = ResourcesUtils.FindViewById<SmartTagCollection>(this, "smartTagCollection");
        swipeRefreshLayout1 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout1");
        swipeRefreshLayout2 = ResourcesUtils.FindViewById<SwipeRefreshLayout>(this, "swipeRefreshLayout2");

        dialogEmployeeInfo = new Dialog(this);
		// Keeps the keyboard closed at start even though the search view is on screen.
		Window.SetSoftInputMode(SoftInput.StateHidden);

		//Grid columns
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "EmployeeId", HeaderText = "Код", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Auto });
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "EmployeeName", HeaderText = "Нэр", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Auto });
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "LastName", HeaderText = "Овог", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Auto });
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "PositionName", HeaderText = "Албан тушаал", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Star, MinimumWidth = 150 });
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "Contact", HeaderText = "Холбоо барих", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Star, MinimumWidth = 150 });
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridDateTimeColumn { MappingName = "HireDate", HeaderText = "Ажилд орсон огноо", Format = "yyyy/MM/dd", TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical, ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Auto });
		// This zero-width column exists so the grid can group on DepartmentName. The group caption
		// shows the department instead of a visible column.
		sdgEmployee.Columns.Add(new Syncfusion.SfDataGrid.GridTextColumn() { MappingName = "DepartmentName", Width = 0 });
		// Groups start collapsed because LoadData sets AutoExpandGroups to false. Captions read
		// like "Sales : 12" via GroupCaptionTextFormat.
		sdgEmployee.GroupColumnDescriptions.Add(new Syncfusion.SfDataGrid.GroupColumnDescription() { ColumnName = "DepartmentName" });
		// Doubles the swipe distance; LoadData sizes the left swipe view to this width.
		sdgEmployee.MaxSwipeOffset *= 2;

		List<Constant> constantsEmployeeState = ApplicationUtils.GetConstant("EmployeeState");

		svEmployee.SetQueryHint("Ажилтан хайх");
		svEmployee.QueryTextChange += svEmployee_QueryTextChange;

		sgvEmployee.ItemClick += sgvEmployee_ItemClick;
		sdgEmployee.SwipeStarted += SdgEmployee_SwipeStarted;
		sdgEmployee.GridDoubleTapped += SdgEmployee_GridDoubleTapped;
		sdgEmployee.QueryRowHeight += SdgEmployee_QueryRowHeight;

		smartTagCollection.ShowCount = true;
		smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;

		stcEmployeeState.ShowCount = true;
		stcEmployeeState.CurrentItemSelected += StcEmployeeState_CurrentItemSelected;

		// LoadData is async void, so this returns at its first await. The pull spinner is cleared
		// at once, and ShowLoading's indicator covers the fetch.
		swipeRefreshLayout1.Refresh+= (a, b) => {
			LoadData();
			swipeRefreshLayout1.Refreshing = false;
		};

		swipeRefreshLayout2.Refresh += (a, b) => {
			LoadData();
			swipeRefreshLayout2.Refreshing = false;
		};
        // The first load runs after the controls and handlers are set up, because it writes to the
        // grid and both tag strips.
        LoadData();
	}

	/// <summary>
	/// Errors from the fetch or binding are shown as a message, and finally closes the loading
	/// indicator on both paths.
	/// </summary>
	protected override async void LoadData()
	{

		try
		{
            UserInterfaceUtils.ShowLoading(this);
			using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
			{
				employees = new List<Employees>();
				// The empty list above is replaced by the awaited result.
				employees = await businessLogic.GetEmployees();
			}
			// Grid settings and the swipe view are rebuilt on every load, including each
			// pull-to-refresh.
			sdgEmployee.AutoGenerateColumns = false;
			sdgEmployee.VerticalOverScrollMode = Syncfusion.SfDataGrid.VerticalOverScrollMode.None;
			sdgEmployee.AllowGroupExpandCollapse = true;
			sdgEmployee.AutoExpandGroups = false;
			sdgEmployee.ScrollingMode = Syncfusion.SfDataGrid.ScrollingMode.Line;
			sdgEmployee.FrozenColumnsCount = 1;
			sdgEmployee.AlternationCount = 2;
			sdgEmployee.GridStyle.AlternatingRowColor = Color.ParseColor("#F8F8F8");
			sdgEmployee.GroupCaptionTextFormat = "{Key} : {ItemsCount}";
			sdgEmployee.AutoGenerateColumnsMode = Syncfusion.SfDataGrid.AutoGenerateColumnsMode.SmartReset;			
			sdgEmployee.RowHeight = 70.0;
			sdgEmployee.AllowSwiping = true;
			// The swipe view is an arrow image plus a details label. Each is one row height tall;
			// -2 means wrap content and -1 means match parent.
			SwipeView swipeView = new SwipeView(BaseContext);
			LinearLayout linearLayout = new LinearLayout(BaseContext);
			ImageView imageView = new ImageView(BaseContext);
			imageView.SetImageResource(Resource.Drawable.Arrow_swipe_blue);
			imageView.SetBackgroundColor(Color.ParseColor("#009EDA"));
			TextView textView = new TextView(BaseContext);
			textView.Text = "Дэлгэрэнгүй";
			textView.Gravity=GravityFlags.Center;
			textView.SetTextColor(Color.White);
			textView.SetBackgroundColor(Color.ParseColor("#009EDA"));
			linearLayout.AddView(imageView, -2, (int)sdgEmployee.RowHeight);
			linearLayout.AddView(textView, -1, (int)sdgEmployee.RowHeight);
			swipeView.AddView(linearLayout, sdgEmployee.MaxSwipeOffset, (int)sdgEmployee.RowHeight);
			sdgEmployee.LeftSwipeView = swipeView;
			// Tapping the swipe view only shows the dialog, which SdgEmployee_SwipeStarted has
			// already filled.
			linearLayout.Click += EmployeeView_Click;
			// Resets the search result to the full list. The chosen department and state stay in
			// their fields and are reapplied below.
			filteredListEmployee = employees;
			departmentFilteredList = new List<Employees>();
			// SetDepartmentCount calls SetEmployeeStateCount, which calls RefreshData, so this one
			// call rebuilds both tag strips and binds both views.
			SetDepartmentCount(employees);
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
	private void GetDialog()
	{
		// Setting the content view again on each use means the views are looked up fresh and Click
		// handlers go onto the new views. Callers must run this before filling the fields.
		dialogEmployeeInfo.SetContentView(Resource.Layout.dialog_employee_info);

		imgImage = (ImageView)dialogEmployeeInfo.FindViewById(Resource.Id.imgImage);
		btnClose = (Button)dialogEmployeeInfo.FindViewById(Resource.Id.btnClose);
		txtName = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtName);
		txtParentName = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtParentName);
		txtPosition = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtPosition);
		txtId = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtId);
		txtPhone = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtPhone);
		txtMail = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtMail);
		txtEmployeeState = (SmartTextView)dialogEmployeeInfo.FindViewById(Resource.Id.txtEmployeeState);

		btnClose.Click += (a, b) =>
		{
			dialogEmployeeInfo.Dismiss();
		};

		txtPhone.Click += (a,b) =>
		{
			// The dial action opens the dialer with the number filled in and does not place the
			// call. NewTask is needed because the start uses the application context.
			Intent intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + txtPhone.Text));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);

		};

		txtMail.Click += (a,b) =>
		{
			// SENDTO with a mailto URI offers only mail apps, with the address prefilled.
			Intent intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + txtMail.Text));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);

		};

		if (!ApplicationUtils.HasPermission("OrganizationEmployee", "ViewId"))
		{
			// Invisible keeps the field's space in the layout, unlike Gone.
			txtId.Visibility = ViewStates.Invisible;
		}

		if (!ApplicationUtils.HasPermission("OrganizationEmployee", "ViewEmail"))
		{
			txtMail.Visibility = ViewStates.Invisible;
		}

		if (!ApplicationUtils.HasPermission("OrganizationEmployee", "ViewMobile"))
		{
			txtPhone.Visibility = ViewStates.Invisible;
		}

		if (!ApplicationUtils.HasPermission("OrganizationEmployee", "ViewPosition"))
		{
			txtPosition.Visibility = ViewStates.Invisible;
		}

		// -1 makes the dialog full width and -2 wraps its height. The transparent window lets the
		// layout's own background show.
		dialogEmployeeInfo.Window.SetLayout(-1, -2);
		dialogEmployeeInfo.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
	}

	private void SdgEmployee_SwipeStarted(object sender, Syncfusion.SfDataGrid.SwipeStartedEventArgs e)
	{
		// The dialog is filled here but not shown; EmployeeView_Click shows it when the swipe view
		// is tapped.
		GetDialog();
		Employees employee = e.RowData as Employees;
		(txtParentName as SmartTextView).Text = employee.LastName;
		(txtName as SmartTextView).Text = employee.EmployeeName;
		(txtPosition as SmartTextView).Text = employee.PositionName;
		(txtId as SmartTextView).Text = employee.EmployeeId;
		(txtPhone as SmartTextView).Text = employee.Mobile;
		(txtMail as SmartTextView).Text = employee.Email;
		(txtEmployeeState as SmartTextView).Text = employee.EmployeeStateStr;
		string Url = employee.ImageUrl;
		if (!string.IsNullOrEmpty(Url))
		{
			string Token = String.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort, employee.ImageUrl);
			// FFImageLoading fetches the image asynchronously into imgImage after the dialog may
			// already be showing.
			ImageService.Instance.LoadUrl(Token).Into(imgImage);
		}
		else
		{
			imgImage.SetImageResource(Resource.Drawable.no_image);
		}
	}
	private void SdgEmployee_GridDoubleTapped(object sender, Syncfusion.SfDataGrid.GridDoubleTappedEventArgs e)
	{
		GetDialog();
		Employees employee = e.RowData as Employees;
		// When the tapped row's data is not an Employees object, the cast gives null and no dialog
		// opens.
		if (employee == null)
		{
			return;
		}
		(txtParentName as SmartTextView).Text = employee.LastName;
		(txtName as SmartTextView).Text = employee.EmployeeName;
		(txtPosition as SmartTextView).Text = employee.PositionName;
		(txtId as SmartTextView).Text = employee.EmployeeId;
		(txtPhone as SmartTextView).Text = employee.Mobile;
		(txtMail as SmartTextView).Text = employee.Email;
		(txtEmployeeState as SmartTextView).Text = employee.EmployeeStateStr;
		string Url = employee.ImageUrl;
		if (!string.IsNullOrEmpty(Url))
		{
			string Token = String.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort, employee.ImageUrl);
			ImageService.Instance.LoadUrl(Token).Into(imgImage);
		}
		else
		{
			imgImage.SetImageResource(Resource.Drawable.no_image);
		}
		dialogEmployeeInfo.Show();
	}
	private void EmployeeView_Click(object sender, System.EventArgs e)
	{
		dialogEmployeeInfo.Show();
	}

	private void svEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
	{
		// Both the query and the fields are lowercased, so matching ignores case: "eng" matches a
		// PositionName of "Engineer".
		string text = e.NewText.ToLower();
		if (string.IsNullOrEmpty(text))
		{
			filteredListEmployee = employees;
			// Rebuilding the department strip runs the whole filter chain, so both views show the
			// searched list.
			SetDepartmentCount(filteredListEmployee);
		}
		else
		{
			filteredListEmployee = employees.Where(t => t.EmployeeName.ToLower().Contains(text) || t.PositionName.ToLower().Contains(text) || t.EmployeeId.ToLower().Contains(text) || t.Contact.ToLower().Contains(text)).ToList();
			SetDepartmentCount(filteredListEmployee);
		}
		// RefreshData has just created a new adapter, so this filter runs on the adapter holding
		// the already-narrowed list.
		employeeAdapter?.Filter.InvokeFilter(e.NewText);
	}
	private void sgvEmployee_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
	{
		GetDialog();
		// The position indexes the adapter's current list, which is the list the grid view shows.
		var employee = employeeAdapter[e.Position];
		(txtParentName as SmartTextView).Text = employee.LastName;
		(txtName as SmartTextView).Text = employee.EmployeeName;
		(txtPosition as SmartTextView).Text = employee.PositionName;
		(txtId as SmartTextView).Text = employee.EmployeeId;
		(txtPhone as SmartTextView).Text = employee.Mobile;
		(txtMail as SmartTextView).Text = employee.Email;
		(txtEmployeeState as SmartTextView).Text = employee.EmployeeStateStr;
		string Url = employee.ImageUrl;
		if (!string.IsNullOrEmpty(Url))
		{
			string Token = String.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort, employeeAdapter[e.Position].ImageUrl);
			ImageService.Instance.LoadUrl(Token).Into(imgImage);
		}
		else
		{
			imgImage.SetImageResource(Resource.Drawable.no_image);
		}
		dialogEmployeeInfo.Show();
	}

	private void SmartTagCollection_CurrentItemSelected(object sender, int position)
	{
		try
		{
			// A tag Id is "All" or a DepartmentPkId as text, which Convert.ToInt64 turns back into
			// a number.
			selectedDepartment = (sender as SmartTagModel).Id;
			if (selectedDepartment != "All")
			{
				departmentFilteredList = filteredListEmployee.Where(a => a.DepartmentPkId == Convert.ToInt64(selectedDepartment)).ToList();
				// Recomputes the state counts for this department and rebinds both views through
				// SetEmployeeStateCount.
				SetEmployeeStateCount(departmentFilteredList);
			}
			else
			{
				departmentFilteredList = filteredListEmployee;
				SetEmployeeStateCount(filteredListEmployee);
			}
		}
		catch (Exception ex)
		{
			UserInterfaceUtils.ShowError(this, ex, "Aldaa.");
		}
	}

private void StcEmployeeState_CurrentItemSelected(object sender, int position)
{
	try
	{
		selectedState = (sender as SmartTagModel).Id;
		if (selectedState != "All")
		{
			// The state filter works on the department result, which already reflects the search
			// text.
			RefreshData(departmentFilteredList.Where(a => a.EmployeeState == selectedState).ToList());
		}
		else
		{
			RefreshData(departmentFilteredList);
		}
	}
	catch (Exception ex)
	{
		UserInterfaceUtils.ShowError(this, ex, "Aldaa.");
	}
}
		
	private void SetDepartmentCount(List<Employees> lstData)
	{
		// Groups are ordered by DepartmentPkId. Each tag takes the key as its Id, the first
		// member's DepartmentName and the group size. For example, 5 employees with 3 in
		// department 2 and 2 in department 7 give tags All(5), 2(3) and 7(2).
		IEnumerable<SmartTagModel> otherList = (from t in lstData.OrderBy(c => c.DepartmentPkId) group t by t.DepartmentPkId into Item select new SmartTagModel() { Id = Item.First().DepartmentPkId.ToString(), Name = Item.First().DepartmentName, Count = Item.Count() }).ToList();
		List<SmartTagModel> lstTagModel = new List<SmartTagModel>();
		lstTagModel.Add(new SmartTagModel() { Name = "Бүх", Id = "All", Count = lstData.Count });
		lstTagModel.AddRange(otherList);
        // If the remembered department is missing, FirstOrDefault gives null and IndexOf gives -1;
        // "All" gives 0. Both fall back to the All tag.
        var filterData = lstTagModel.IndexOf(lstTagModel.Where(a => a.Id == selectedDepartment).FirstOrDefault());
		if (filterData <= 0)
		{
			smartTagCollection.SelectedItemIndex = 0;
			// selectedDepartment is left unchanged here, so the department is picked again if a
			// later search brings it back.
			departmentFilteredList = lstData;
			SetEmployeeStateCount(departmentFilteredList);
		}
		else
		{
			smartTagCollection.SelectedItemIndex = filterData;
			departmentFilteredList = lstData.Where(a => a.DepartmentPkId == Convert.ToInt64(selectedDepartment)).ToList();
			SetEmployeeStateCount(departmentFilteredList);
		}
		// The strip gets its new list after its selected index is set, then redraws.
		smartTagCollection.ListSource = lstTagModel;
		smartTagCollection.RefreshData();

	}

	private void SetEmployeeStateCount(List<Employees> lstData)
	{
		// Same grouping as the department strip, keyed and ordered by the EmployeeState string,
		// with EmployeeStateStr as the label.
		IEnumerable<SmartTagModel> otherList = (from t in lstData.OrderBy(c => c.EmployeeState) group t by t.EmployeeState into Item select new SmartTagModel() { Id = Item.First().EmployeeState, Name = Item.First().EmployeeStateStr, Count = Item.Count() }).ToList();
		List<SmartTagModel> lstTagModel = new List<SmartTagModel>();
		lstTagModel.Add(new SmartTagModel() { Name = "Бүх", Id = "All", Count = lstData.Count });
		lstTagModel.AddRange(otherList);
        // An index of -1 or 0 falls back to All, and selectedState keeps its old value.
        var filterData = lstTagModel.IndexOf(lstTagModel.Where(a => a.Id == selectedState).FirstOrDefault());
		if (filterData <= 0)
		{
			stcEmployeeState.SelectedItemIndex = 0;
			RefreshData(lstData);
		}
		else
		{
			stcEmployeeState.SelectedItemIndex = filterData;
			RefreshData(lstData.Where(a => a.EmployeeState == selectedState).ToList());
		}
		
		stcEmployeeState.ListSource = lstTagModel;
		stcEmployeeState.RefreshData();

	}

	/// <summary>
	/// The grid and the grid view are bound to the same list. A new adapter is created on each
	/// call, so earlier adapter state does not carry over.
	/// </summary>
	private void RefreshData(List<Employees> lstData)
	{
		sdgEmployee.ItemsSource = lstData;
		sdgEmployee.Refresh();
		employeeAdapter = new EmployeeListAdapter(this, lstData);
		employeeAdapter.NotifyDataSetChanged();
		sgvEmployee.Adapter = employeeAdapter;
	}

	private void SdgEmployee_QueryRowHeight(object sender, Syncfusion.SfDataGrid.QueryRowHeightEventArgs e)
	{
		// Row 0 keeps the fixed RowHeight. Other rows are sized only by the columns not excluded
		// below, so long position, contact or department text makes a row taller.
		if (e.RowIndex != 0)
		{
			var rowSizing = new Syncfusion.SfDataGrid.GridRowSizingOptions();
			rowSizing.ExcludeColumns.Add("EmployeeId");
			rowSizing.ExcludeColumns.Add("EmployeeName");
			rowSizing.ExcludeColumns.Add("LastName");
			rowSizing.ExcludeColumns.Add("HireDate");
			e.Height = Syncfusion.SfDataGrid.SfDataGridHelpers.GetRowHeight(sdgEmployee, e.RowIndex, rowSizing);
			// Handled must be true for the computed height to replace the default.
			e.Handled = true;
		}
	}
}
}
