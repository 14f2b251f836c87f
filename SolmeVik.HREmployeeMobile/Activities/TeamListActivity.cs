/*
 * Shows the signed-in user's team members in two views that share one data set: a grouped
 * Syncfusion grid and a list view fed by TeamListAdapter. LoadData fetches all rows into teams.
 * The search box narrows teams into filteredEmployeeList. SetTeamCount then builds one tag per
 * team with its row count and narrows again by the selected team into filteredTeamList, which both
 * views display. Tapping, double-tapping or swiping a row fills a shared detail dialog through
 * GetDialog, whose photo is loaded from the application server.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// The activity handles screen size, orientation and keyboard changes itself, so rotating does
    /// not recreate it and the loaded lists and dialog fields survive.
    /// </summary>
    [Android.App.Activity(Label = "Баг", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class TeamListActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Full result of the last fetch; searches always start again from this list.
        /// </summary>
        List<TeamModel> teams;
        /// <summary>
        /// Rows actually bound to the grid and list: the search result narrowed to the selected
        /// team.
        /// </summary>
        List<TeamModel> filteredTeamList;
        /// <summary>
        /// Search result before team narrowing; it holds the same list object as teams when the
        /// query is empty.
        /// </summary>
        List<TeamModel> filteredEmployeeList;
        TeamListAdapter teamAdapter;
        LinearLayout llGridView;
        LinearLayout llListView;
        Droid.Controls.Inherited.SmartGridView sgvTeam;
        SearchView svEmployee;
        SmartTagCollection smartTagCollection;
        SmartTagCollection stcEmployeeState;
        SfDataGrid sdgTeam;
        IMenuItem viewGrid;
        IMenuItem viewList;
        Android.App.Dialog dialogTeamInfo;
        Android.Widget.Button btnClose;
        SmartTextView txtParentName;
        SmartTextView txtName;
        SmartTextView txtPosition;
        SmartTextView txtPhone;
        SmartTextView txtMail;
        SmartTextView txtId;
        ImageView imgImage;
        /// <summary>
        /// Team id as a string, compared against SmartTagModel.Id and parsed with Convert.ToInt64
        /// when filtering.
        /// </summary>
        string selectedTeam = "";
        /// <summary>
        /// -1 marks that the grid's own swipe offset has not been captured yet.
        /// </summary>
        int defaultSwipeOffset = -1;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout1;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout2;

        public TeamListActivity()
        {
            LayoutName = "employee_lists";
        }
        protected override void InitToolBar(IMenu menu)
        {
            // Item id 0 and id 1 are checked in OnOptionsItemSelected to switch layouts.
            viewGrid = menu.Add(0, 0, 0, "Грид");
            viewList = menu.Add(0, 1, 0, "Жагсаалт");

            viewGrid.SetShowAsAction(ShowAsAction.IfRoom);
            viewList.SetShowAsAction(ShowAsAction.IfRoom);

            int color = (int)Android.Graphics.Color.ParseColor("#ffffff");
            // Only one toggle is visible at a time; it starts on the item that reveals llListView.
            viewList.SetVisible(false);
            viewGrid.SetIcon(ControlUtils.GetAlertDrawable(this, "list_view", 0, 96, 96, color));
            viewList.SetIcon(ControlUtils.GetAlertDrawable(this, "grid_view", 0, 90, 90, color));
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The layouts are looked up on every tap because InitControls never assigns these
            // fields.
            llGridView = this.FindViewById<LinearLayout>("llGridView");
            llListView = this.FindViewById<LinearLayout>("llListView");
            base.OnOptionsItemSelected(item);

            // Id 0 hides llGridView and shows llListView, then swaps which toggle item is visible
            // so the other one can switch back.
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
            // Returns false after handling, whatever the base call returned.
            return false;
        }
        public override void InitControls()
        {
            base.InitControls();
            // Grid and list views are created here once; every later data change only swaps their
            // sources.
            sgvTeam = this.FindViewById<Droid.Controls.Inherited.SmartGridView>("sgvEmployee");
            svEmployee = this.FindViewById<SearchView>("svEmployee");
            smartTagCollection = this.FindViewById<SmartTagCollection>("smartTagCollection");
            sdgTeam = this.FindViewById<SfDataGrid>("sdgEmployee");
            stcEmployeeState = this.FindViewById<SmartTagCollection>("stcEmployeeState");
           swipeRefreshLayout1 = this.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>("swipeRefreshLayout1");
            swipeRefreshLayout2 = this.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>("swipeRefreshLayout2");
            // One dialog instance is reused for every row; GetDialog resets its content before
            // each use.
            dialogTeamInfo = new Android.App.Dialog(this);

            stcEmployeeState.Visibility = ViewStates.Gone;
            // Keeps the keyboard closed on open even though the screen has a search box.
            Window.SetSoftInputMode(SoftInput.StateHidden);
            // Columns are declared by hand; LoadData turns AutoGenerateColumns off so only these
            // appear.
            sdgTeam.Columns.Add(
                new Syncfusion.SfDataGrid.GridTextColumn()
                {
                    MappingName = "EmployeeId",
                    HeaderText = "Код",
                    TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                    ColumnSizer = ColumnSizer.Star,

                });
            sdgTeam.Columns.Add(
                new Syncfusion.SfDataGrid.GridTextColumn()
                {
                    MappingName = "EmployeeName",
                    HeaderText = "Нэр",
                    TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                    ColumnSizer = ColumnSizer.Star,

                });
            sdgTeam.Columns.Add(
                new Syncfusion.SfDataGrid.GridTextColumn()
                {
                    MappingName = "LastName",
                    HeaderText = "Овог",
                    TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                    ColumnSizer = ColumnSizer.Star,

                });
            // Star columns share the remaining width; Auto columns size to content but never below
            // 150.
            sdgTeam.Columns.Add(
               new Syncfusion.SfDataGrid.GridTextColumn()
               {
                   MappingName = "PositionName",
                   HeaderText = "Албан тушаал",
                   TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                   ColumnSizer = ColumnSizer.Auto,
                   MinimumWidth = 150,
               });
            sdgTeam.Columns.Add(
                new Syncfusion.SfDataGrid.GridTextColumn()
                {
                    MappingName = "Contact",
                    HeaderText = "Холбоо барих",
                    TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                    ColumnSizer = ColumnSizer.Auto,
                    MinimumWidth = 150,
                });


            sdgTeam.Columns.Add(
                new Syncfusion.SfDataGrid.GridTextColumn()
                {
                    MappingName = "DepartmentName",
                    HeaderText = "Хэлтэс, тасаг",
                    TextAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                    ColumnSizer = ColumnSizer.Auto,
                    MinimumWidth = 150,

                });
             // Zero width hides TeamName, but the column still has to exist so the grid can group
             // by it.
             sdgTeam.Columns.Add(
                 new Syncfusion.SfDataGrid.GridTextColumn()
                 {
                     MappingName = "TeamName",
                     Width = 0,
                     TextAlignment = GravityFlags.Left,
                 });
            // Rows are grouped by team name, and the caption format set in LoadData shows each
            // group's name and size.
            sdgTeam.GroupColumnDescriptions.Add(new GroupColumnDescription()
            {
                ColumnName = "TeamName"
            });
            svEmployee.SetQueryHint("Ажилтан хайх");
            svEmployee.QueryTextChange += svEmployee_QueryTextChange;
            // A list item click opens the dialog for the adapter row at that position.
            sgvTeam.ItemClick += SgvTeam_ItemClick;

            smartTagCollection.ShowCount = true;
            smartTagCollection.CurrentItemSelected += SmartTagCollection_CurrentItemSelected;
            // A swipe fills the dialog without showing it; EmployeeView_Click on the swipe panel
            // shows it afterwards, so the swipe must come first.
            sdgTeam.SwipeStarted += SdgTeam_SwipeStarted;
            sdgTeam.QueryRowHeight += SdgTeam_QueryRowHeight;
            sdgTeam.GridDoubleTapped += SdgTeam_GridDoubleTapped;
            // LoadData is async void, so it returns at its first await and the spinner is stopped
            // before the fetch ends; ShowLoading covers that wait.
            swipeRefreshLayout1.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout1.Refreshing = false;
            };
            swipeRefreshLayout2.Refresh += (a, b) =>
            {
                LoadData();
                swipeRefreshLayout2.Refreshing = false;
            };
            LoadData();
        }
        /// <summary>
        /// ShowLoading runs before the fetch and CloseLoading runs in finally, so the loading
        /// indicator closes even when the fetch or setup throws.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Starts as an empty list so that, if GetTeams throws, search and filtering work
                // over no rows.
                teams = new List<TeamModel>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The business logic object is disposed as soon as the list has been returned.
                    teams = await businessLogic.GetTeams();
                }
                sdgTeam.AutoGenerateColumns = false;
                sdgTeam.VerticalOverScrollMode = VerticalOverScrollMode.System;
                // Freezes the first column, EmployeeId, while the others scroll sideways.
                sdgTeam.FrozenColumnsCount = 1;
                sdgTeam.ItemsSource = teams;
                sdgTeam.AllowGroupExpandCollapse = true;
                // Groups start collapsed; users expand a team to see its members.
                sdgTeam.AutoExpandGroups = false;
                sdgTeam.ScrollingMode = ScrollingMode.Line;
                sdgTeam.AlternationCount = 2;
                sdgTeam.GridStyle.AlternatingRowColor = Android.Graphics.Color.ParseColor("#F8F8F8");
                sdgTeam.GroupCaptionTextFormat = "{Key} : {ItemsCount}";

                sdgTeam.AutoGenerateColumnsMode = AutoGenerateColumnsMode.SmartReset;
                // The grid's original offset is stored only once, so each reload sets twice that
                // value. If the grid reports 200, every load sets 400 instead of growing 400, 800,
                // 1600 across refreshes.
                if (defaultSwipeOffset < 0) defaultSwipeOffset = sdgTeam.MaxSwipeOffset;
                sdgTeam.MaxSwipeOffset = defaultSwipeOffset * 2;
                sdgTeam.AllowSwiping = true;

                SwipeView swipeLeftView = new SwipeView(BaseContext);
                LinearLayout viewLeftSwipe = new LinearLayout(BaseContext);

                ImageView info = new ImageView(BaseContext);
                info.SetImageResource(Resource.Drawable.info);
                info.SetBackgroundColor(Android.Graphics.Color.ParseColor("#009EDA"));

                TextView swipeButton = new TextView(BaseContext);
                swipeButton.Text = "Дэлгэрэнгүй";
                swipeButton.Gravity = GravityFlags.Center;
                swipeButton.SetTextColor(Android.Graphics.Color.White);
                swipeButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#009EDA"));
                // Each swipe child uses the grid's row height so the panel lines up with the
                // swiped row.
                viewLeftSwipe.AddView(info, ViewGroup.LayoutParams.WrapContent, (int)sdgTeam.RowHeight);
                viewLeftSwipe.AddView(swipeButton, ViewGroup.LayoutParams.MatchParent, (int)sdgTeam.RowHeight);

                // The panel width equals the doubled MaxSwipeOffset, so a full swipe exposes all
                // of it.
                swipeLeftView.AddView(viewLeftSwipe, sdgTeam.MaxSwipeOffset, (int)sdgTeam.RowHeight);
                sdgTeam.LeftSwipeView = swipeLeftView;

                // The click is on the panel layout, so taps on both the icon and the label show
                // the dialog filled by SdgTeam_SwipeStarted.
                viewLeftSwipe.Click += EmployeeView_Click;
                filteredTeamList = new List<TeamModel>();
                // No search is applied after a load, so the unfiltered list feeds the tags.
                filteredEmployeeList = teams;
                // Runs before selectedTeam is reset below, so the tag selection uses the team
                // chosen before this load; on first load that is the empty string, which matches
                // no tag and shows every row.
                this.SetTeamCount(filteredEmployeeList);
                if (teams != null && teams.Count > 0)
                {
                    // Afterwards the first fetched team is remembered, and later calls to
                    // SetTeamCount use it.
                    this.selectedTeam = teams[0].TeamPkId.ToString();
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
        private void GetDialog()
        {
            // Setting the content view again inflates fresh views, so the fields below are rebound
            // on every call and hold no text from an earlier row.
            dialogTeamInfo.SetContentView(Resource.Layout.dialog_team_head);
            imgImage = (ImageView)dialogTeamInfo.FindViewById(Resource.Id.imgImage);
            btnClose = (Android.Widget.Button)dialogTeamInfo.FindViewById(Resource.Id.btnClose);
            txtParentName = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtParentName);
            txtName = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtName);
            txtPosition = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtPosition);
            txtId = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtId);
            txtPhone = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtPhone);
            txtMail = (SmartTextView)dialogTeamInfo.FindViewById(Resource.Id.txtMail);
            var llEmail = (LinearLayout)dialogTeamInfo.FindViewById(Resource.Id.llEmail);
            // The email row is hidden, yet txtMail is still filled and clickable in code.
            llEmail.Visibility = ViewStates.Gone;
            btnClose.Click += (a, b) =>
            {
                dialogTeamInfo.Dismiss();
            };
            txtPhone.Click += delegate
            {
                var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + txtPhone.Text));

                // StartActivity is called on the application context, not an activity, and Android
                // requires the new-task flag in that case.
                intent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(intent);
            }; txtMail.Click += delegate
            {
                // ActionSendto with a mailto URI opens an email composer addressed to the shown
                // address.
                var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + txtMail.Text));

                intent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(intent);
            };

            // The dialog spans the screen width, and a transparent window background lets the
            // layout's own shape show.
            dialogTeamInfo.Window.SetLayout(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            dialogTeamInfo.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
        }
        private void SmartTagCollection_CurrentItemSelected(object sender, int position)
        {
            try
            {
                // The event sender is the tapped SmartTagModel, not the tag control; its Id is a
                // team id string.
                selectedTeam = (sender as SmartTagModel).Id;
                // Filters the current search result, not the full list, so the search query and
                // the tag choice apply together.
                filteredTeamList = filteredEmployeeList.Where(a => a.TeamPkId == Convert.ToInt64(selectedTeam)).ToList();
                sdgTeam.ItemsSource = filteredTeamList;
                // A new adapter is built on each selection instead of filtering the old one.
                this.teamAdapter = new TeamListAdapter(this, filteredTeamList);
                this.sgvTeam.Adapter = this.teamAdapter;
            }
            catch (Exception ex)
            {
                // A tag id that cannot be parsed as a number throws inside Convert.ToInt64 and
                // ends here.
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Aldaa.");
            }
        }
        private void SdgTeam_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            GetDialog();
            TeamModel teamInfo = e.RowData as TeamModel;
            // Caption rows of a group carry no TeamModel, so a double-tap on them opens nothing.
            if (teamInfo == null) return;

            txtParentName.Text = teamInfo.LastName;
            txtName.Text = teamInfo.EmployeeName;
            txtPosition.Text = teamInfo.PositionName;
            txtId.Text = teamInfo.EmployeeId;
            txtPhone.Text = teamInfo.Mobile;
            txtMail.Text = teamInfo.Email;
            string imageName = teamInfo.ImageUrl;
            if (!string.IsNullOrEmpty(imageName))
            {
                string imageUrl = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                        ApplicationController.CurrentConnectionInfo.ApplicationPort, teamInfo.ImageUrl);

                // FFImageLoading downloads the image in the background and sets it on the dialog's
                // ImageView when ready.
                ImageService.Instance.LoadUrl(imageUrl).Into(imgImage);
            }
            else
            {
                imgImage.SetImageResource(Resource.Drawable.user_icon);
            }
            dialogTeamInfo.Show();
        }
        private void SdgTeam_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            GetDialog();
            // Fills the dialog for the swiped row but does not show it; the swipe panel's click
            // does that.
            TeamModel teamInfo = e.RowData as TeamModel;

            txtParentName.Text = teamInfo.LastName;
            txtName.Text = teamInfo.EmployeeName;
            txtPosition.Text = teamInfo.PositionName;
            txtId.Text = teamInfo.EmployeeId;
            txtPhone.Text = teamInfo.Mobile;
            txtMail.Text = teamInfo.Email;
            string imageName = teamInfo.ImageUrl;
            if (!string.IsNullOrEmpty(imageName))
            {
                string imageUrl = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                        ApplicationController.CurrentConnectionInfo.ApplicationPort, teamInfo.ImageUrl);

                ImageService.Instance.LoadUrl(imageUrl).Into(imgImage);
            }
            else
            {
                imgImage.SetImageResource(Resource.Drawable.user_icon);
            }
        }
        /// <summary>
        /// Shows whatever row SdgTeam_SwipeStarted loaded most recently.
        /// </summary>
        void EmployeeView_Click(object sender, EventArgs e)
        {
            dialogTeamInfo.Show();
        }
        private void SetTeamCount(List<TeamModel> lstData)
        {


            // Builds one tag per team, ordered by id, with the team's name and row count. Rows
            // with TeamPkId 3, 3, 7 give tag "3" counting 2 and tag "7" counting 1.
            IEnumerable<SmartTagModel> tagCSource = lstData.OrderBy(c => c.TeamPkId).GroupBy(a => a.TeamPkId)
                                                                .Select(b => new SmartTagModel()
                                                                {
                                                                    Id = b.First().TeamPkId.ToString(),
                                                                    Name = b.First().TeamName,
                                                                    Count = b.Count()
                                                                });
            List<SmartTagModel> _data = new List<SmartTagModel>();
            _data.AddRange(tagCSource);
            // IndexOf on the FirstOrDefault result gives -1 when no tag has the selected id.
            var hype = _data.IndexOf(_data.Where(a => a.Id == selectedTeam).FirstOrDefault());

            // Index 0 and -1 both select the first tag and bind every row of lstData. With the
            // tags above, selectedTeam "7" gives index 1 and one row, while "3" or an unknown id
            // shows all three rows.
            if (hype <= 0)
            {
                smartTagCollection.SelectedItemIndex = 0;
                filteredTeamList = lstData;
            }
            else
            {
                smartTagCollection.SelectedItemIndex = hype;
                filteredTeamList = lstData.Where(a => a.TeamPkId == Convert.ToInt64(selectedTeam)).ToList();
            }

            // The tag source is replaced and redrawn after SelectedItemIndex is set.
            smartTagCollection.ListSource = _data;
            smartTagCollection.RefreshData();

            //syncfusion
            sdgTeam.ItemsSource = filteredTeamList;
            sdgTeam.Refresh();

            //Listview
            this.teamAdapter = new TeamListAdapter(this, filteredTeamList);
            // Both views receive the same filtered list so the grid and the list always agree.
            this.teamAdapter.NotifyDataSetChanged();
            this.sgvTeam.Adapter = this.teamAdapter;
        }
        private void svEmployee_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // Matching is case-insensitive: both the query and the compared fields are lowered, so
            // "ab" matches "Abc".
            var text = e.NewText.ToLower();
            // An empty query restores the full list.
            if (string.IsNullOrEmpty(text))
            {
                filteredEmployeeList = teams;
                this.SetTeamCount(filteredEmployeeList);
            }
            else
            {
                // Matches on name, position, employee code or contact text; last name and
                // department are not searched.
                filteredEmployeeList = teams.Where(t => t.EmployeeName.ToLower().Contains(text) ||
                        t.PositionName.ToLower().Contains(text) ||
                    t.EmployeeId.ToLower().Contains(text) ||
                    t.Contact.ToLower().Contains(text)
                    ).ToList();
                this.SetTeamCount(filteredEmployeeList);
            }
            // The raw, unlowered text also goes to the adapter's own filter, but only when an
            // adapter has been created.
            teamAdapter?.Filter.InvokeFilter(e.NewText);
        }
        private void SgvTeam_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            GetDialog();
            // Indexes the adapter, whose rows may differ from filteredTeamList once its own filter
            // has run.
            var phoneInfo = teamAdapter[e.Position];

            txtParentName.Text = phoneInfo.LastName;
            txtName.Text = phoneInfo.EmployeeName;
            txtPosition.Text = phoneInfo.PositionName;
            txtId.Text = phoneInfo.EmployeeId;
            txtPhone.Text = phoneInfo.Mobile;
            txtMail.Text = phoneInfo.Email;
            string imageName = phoneInfo.ImageUrl;
            if (!string.IsNullOrEmpty(imageName))
            {
                string imageUrl = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                      ApplicationController.CurrentConnectionInfo.ApplicationPort, teamAdapter[e.Position].ImageUrl);
                ImageService.Instance.LoadUrl(imageUrl).Into(imgImage);
            }
            else
            {
                imgImage.SetImageResource(Resource.Drawable.user_icon);
            }
            dialogTeamInfo.Show();
        }
        /// <summary>
        /// Row 0 keeps its default height; every other row is measured to fit its contents.
        /// </summary>
        private void SdgTeam_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Disable the default row height for row index '0'.

            if (e.RowIndex != 0)
            {
                // Code, name and last name are left out when measuring, so height depends on the
                // wider wrapping columns such as position, contact and department.
                GridRowSizingOptions autoRowHeight = new GridRowSizingOptions();
                autoRowHeight.ExcludeColumns.Add("EmployeeId");
                autoRowHeight.ExcludeColumns.Add("EmployeeName");
                autoRowHeight.ExcludeColumns.Add("LastName");
                // Handled must be true or the grid ignores the computed height and uses its
                // default.
                e.Height = this.sdgTeam.GetRowHeight(e.RowIndex, autoRowHeight); e.Handled = true;

            }
        }
    }
}
