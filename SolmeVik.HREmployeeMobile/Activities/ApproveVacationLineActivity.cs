/*
 * Shows one employee's vacation request and its date-range lines in a grid, and lets a director
 * approve or cancel it. InitControls binds the views, reads the EmployeeVacation and an edit flag
 * from the Intent, defines the grid columns and a sum row, wires the buttons and then calls
 * LoadData, so employeeVacation is set before loading. LoadData fetches the lines whose
 * DocumentPkId matches the request and fills the header fields. Both button handlers write the
 * director comment and a status onto the same employeeVacation object, save it with Update, start
 * a notification to the employee and close the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Syncfusion.SfDataGrid;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ээлжийн амралтын зөвшөөрөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApproveVacationLineActivity:BaseAppCompatActivity
    {
        /// <summary>
        /// Lines of the request as loaded by LoadData; null until that fetch completes.
        /// </summary>
        private List<EmployeeVacationLine> vacationLineModel;
        /// <summary>
        /// Request received through the Intent; loading, approving and cancelling all use this one
        /// instance, and the handlers change it in place before saving.
        /// </summary>
        private EmployeeVacation employeeVacation;
        private Droid.Controls.Inherited.GridControl gcVacationLine;
        private SmartEditText txeEmployeeName;
        private SmartEditText txeHRStatus;
        private SmartEditText txePossibleDay;
        private SmartEditText txeSplitCount;
        private SmartEditText txeDirectorComment;

        private SmartButton btnApprove;
        private Button btnCancel;
        /// <summary>
        /// Holds the approve and cancel buttons; hidden when the screen is opened read-only.
        /// </summary>
        LinearLayout llSaveDelete;
        public ApproveVacationLineActivity()
        {
            this.LayoutName = "approve_vacation_line";
        }

        public override void InitControls()
        {
            base.InitControls();

            gcVacationLine = this.FindViewById<Droid.Controls.Inherited.GridControl>("gcVacationLine");
            txeEmployeeName = this.FindViewById<SmartEditText>( "txeEmployeeName");
            txeHRStatus = this.FindViewById<SmartEditText>( "txeHRStatus");
            txeDirectorComment = this.FindViewById<SmartEditText>( "txeDirectorComment");

            txePossibleDay = this.FindViewById<SmartEditText>( "txePossibleDay");
            txeSplitCount = this.FindViewById<SmartEditText>( "txeSplitCount");
            llSaveDelete = this.FindViewById<LinearLayout>( "llSaveDelete");

            btnApprove = this.FindViewById<SmartButton>( "btnApprove");
            btnCancel = this.FindViewById<Button>("btnCancel");

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // Has to run before LoadData, which takes DocumentPkId from this object to filter the
            // lines.
            employeeVacation = this.Intent.GetObject<EmployeeVacation>("EmployeeVacation");

            // The flag sets both the button row and whether the comment can be typed, so a
            // read-only viewer can neither edit the comment nor start a save.
            bool isEditable = this.Intent.GetObject<bool>("isEditable");
            if (isEditable)
            {
                llSaveDelete.Visibility = ViewStates.Visible;
                txeDirectorComment.Enabled = true;
            }
            else
            {
                llSaveDelete.Visibility = ViewStates.Gone;
                txeDirectorComment.Enabled = false;
            }

            this.gcVacationLine.Columns.Add(new GridDateTimeColumn()
            {
                MappingName = "BeginDate",
                HeaderText = "Эхлэх огноо",
                Format = "yyyy/MM/dd",
            });
            gcVacationLine.Columns.Add(new GridDateTimeColumn()
            {
                MappingName = "EndDate",
                HeaderText = "Дуусах огноо",
                Format = "yyyy/MM/dd",
            });
            this.gcVacationLine.Columns.Add(new GridNumericColumn()
            {
                MappingName = "VacationDay",
                HeaderText = "Амрах хоног",
                NumberDecimalDigits = 0
            });

            // One summary row above the data adds up VacationDay over all lines; for example,
            // lines of 5, 3 and 2 days show 10 in place of {Sum}. With ShowSummaryInRow false the
            // total shows under its column instead of across the row.
            GridTableSummaryRow tableSummaryRow = new GridTableSummaryRow();
            tableSummaryRow.ShowSummaryInRow = false;
            tableSummaryRow.Position = Syncfusion.SfDataGrid.Position.Top;
            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "TotalDays",
                MappingName = "VacationDay",
                Format = "Нийт: {Sum}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate
            });
            this.gcVacationLine.TableSummaryRows.Add(tableSummaryRow);

            btnApprove.SetBackgroundTint("@color/colorGreenTile");
            btnApprove.Click += BtnApprove_Click;
            btnCancel.Click += BtnCancel_Click;

            // Called last so the columns and summary row already exist when the items source is
            // assigned.
            LoadData();
        }

        /// <summary>
        /// As an async void override it cannot be awaited by callers; errors from the fetch are
        /// shown through the catch instead of propagating.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The filter is built as text from the request key, e.g. DocumentPkId = 42.
                    // Rows come back as objects and are cast, so a row of any other type throws
                    // InvalidCastException and ends up in the catch.
                    List<object> dataSource = await businessLogic.GetAll("EmployeeVacationLine", "DocumentPkId = " + employeeVacation.DocumentPkId, "", true);
                    vacationLineModel = dataSource.Cast<EmployeeVacationLine>().ToList();
                }

                gcVacationLine.ItemsSource = vacationLineModel;
                this.gcVacationLine.ScrollingMode= Syncfusion.SfDataGrid.ScrollingMode.Pixel;

                this.gcVacationLine.AlternationCount = 2;
                this.gcVacationLine.GridStyle.AlternatingRowColor = Android.Graphics.Color.ParseColor("#F8F8F8");
                this.gcVacationLine.ColumnSizer = Syncfusion.SfDataGrid.ColumnSizer.Star;

                // The lines stay read-only even when isEditable is true; only the comment field
                // changes with that flag.
                this.gcVacationLine.AllowEditing = false;

                txeEmployeeName.Text = employeeVacation.EmployeeName;
                txeHRStatus.Text = employeeVacation.HREmployeeStatusName;
                txePossibleDay.Text = employeeVacation.PossibleVacationDay.ToString();
                txeSplitCount.Text = employeeVacation.SplitVacationCount.ToString();
                txeDirectorComment.Text = employeeVacation.DirectorEmployeeComment;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the loading indicator on success and failure alike, although this method
                // does not open one itself.
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving happens only inside the callback given to the question dialog. The outer
                // catch covers errors raised while showing the dialog; the callback has its own
                // try.
                UserInterfaceUtils.ShowQuestion(this, "Цуцлахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        // EntryStatus is set to MODIFIED together with the director status before
                        // the entity is passed to Update.
                        employeeVacation.DirectorEmployeeComment = txeDirectorComment.Text;
                        employeeVacation.DirectorEmployeeStatus = "Cancelled";
                        employeeVacation.EntryStatus = EntityStatus.MODIFIED;
                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            await businessLogic.Update("EmployeeVacation", employeeVacation);
                            // Not awaited, so Finish can run before the notification is sent; the
                            // status word is inserted into the employee's message.
                            SendNotificationToUser("цуцлагдсан");
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай цуцаллаа.", "Амжилттай.");
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                }, null);
            }
            catch (Exception exception)
            {
                UserInterfaceUtils.ShowError(this, exception, "Алдаа");
            }
        }

        /// <summary>
        /// Unlike cancelling, approval saves at once, with no confirmation question.
        /// </summary>
        private async void BtnApprove_Click(object sender, EventArgs e)
        {
            try
            {

                // The indicator opened here is closed in finally, whether or not Update throws.
                UserInterfaceUtils.ShowLoading(this);

                employeeVacation.DirectorEmployeeComment = txeDirectorComment.Text;
                employeeVacation.DirectorEmployeeStatus = "Approved";
                employeeVacation.EntryStatus = EntityStatus.MODIFIED;
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    await businessLogic.Update("EmployeeVacation", employeeVacation);
                    SendNotificationToUser("зөвшөөрөгдсөн");
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай баталгаажууллаа.", "Амжилттай.");
                // Reached only when Update did not throw; on an error the screen stays open and
                // the typed comment is kept.
                Finish();
            }
            catch (Exception exception)
            {
                UserInterfaceUtils.ShowError(this, exception, "Баталгаажуулах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Sends a message only to the request's own employee, identified by EmployeePkId. The
        /// empty catch discards any failure, so approval or cancellation is still reported as
        /// successful whatever happens to the notification.
        /// </summary>
        private async void SendNotificationToUser(string status)
        {
            try
            {
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    string sMessage = string.Format("Таны ээлжийн амралтын хүсэлт {0} байна!", status);
                    await businessLogic.SendNotification(new List<long>() { employeeVacation.EmployeePkId }, "Ээлжийн амралт", sMessage, "SolmeVik.HREmployeeMobile.iOS;VacationRequestListViewController", 
                        "SolmeVik.HREmployeeMobile;Activities.VacationRequestActivity");
                }
            }
            catch { }
        }

    }
}
