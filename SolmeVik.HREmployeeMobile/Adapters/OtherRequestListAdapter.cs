/*
 * Binds lists of HR entities (requests, leaves, vacations, seminars, tags and statuses) to Android
 * list rows, with one BaseAdapter subclass per entity type. Each adapter is built with the hosting
 * Activity and a list. Count, the indexer and GetItemId all read that list. GetView reuses
 * convertView when the list hands one back, or inflates a row layout otherwise, and then fills the
 * row's views from the item at that position. The request, leave and vacation adapters share one
 * colour rule for approval statuses, and show the approval comment rows only when a comment
 * exists, setting both states so a recycled row never keeps the previous item's look.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using System.Drawing;
using Android.Graphics;
using Android.Runtime;
using System.Linq;
using SolmeVik.Droid.Controls;
using Java.Lang;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    /// <summary>
    /// Shows EmployeeOtherRequest items in requestothers_listrow rows: description, date, the
    /// director's status and, when present, the director's comment.
    /// </summary>
    public class OtherRequestListAdapter : BaseAdapter<EmployeeOtherRequest>
    {
        /// <summary>
        /// Holds the copy made by ToList in the constructor, so later adds or removes on the
        /// caller's list never reach this adapter; redrawing only shows this copy again.
        /// </summary>
        List<EmployeeOtherRequest> items;
        Activity _context;

        /// <summary>
        /// The list must not be null, because ToList is called on it at once and throws
        /// ArgumentNullException otherwise.
        /// </summary>
        public OtherRequestListAdapter(Activity context, List<EmployeeOtherRequest> employeeOthers)
        {
            this.items = employeeOthers.ToList();
            this._context = context;
        }
        /// <summary>
        /// The id is the row index itself, so position 3 gets id 3; it names a slot in the list,
        /// not a particular request.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row still carries the previous item's colours, visibility and text, which
            // is why each branch below sets every one of them again instead of only the ones that
            // differ from the layout.
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.requestothers_listrow, null);
            EmployeeOtherRequest item = items[position];
            SmartTextView descriptionTextView = view.FindViewById<SmartTextView>(Resource.Id.description);
            SmartTextView dateTextView = view.FindViewById<SmartTextView>(Resource.Id.date);
            SmartTextView directorTextView = view.FindViewById<SmartTextView>(Resource.Id.directorstatus);
            SmartTextView commentTextView = view.FindViewById<SmartTextView>(Resource.Id.message);
            TableRow TableRowApprovalComment = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalComment);
            TableRow TableRowApprovalField = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalField);
            // With a non-empty comment both approval rows are shown and the text is filled; with a
            // null or empty comment they become Gone, taking no space, and the text is cleared, so
            // a recycled row never shows an older comment.
            if (!string.IsNullOrEmpty(item.DirectorEmployeeComment))
            {
                TableRowApprovalComment.Visibility = ViewStates.Visible;
                TableRowApprovalField.Visibility = ViewStates.Visible;
                commentTextView.Text = item.DirectorEmployeeComment;
            }
            else
            {
                TableRowApprovalComment.Visibility = ViewStates.Gone;
                TableRowApprovalField.Visibility = ViewStates.Gone;
                commentTextView.Text = string.Empty;
            }
            // Colours come from an exact, case-sensitive match: "Pending" gives orange, "Approved"
            // dark green, and any other value, including null or "pending", gives red. The colour
            // is keyed on DirectorEmployeeStatus while the text shown comes from
            // DirectorEmployeeStatusName.
            if (item.DirectorEmployeeStatus == "Pending")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if (item.DirectorEmployeeStatus == "Approved")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            descriptionTextView.Text = item.Description;
            // In a .NET custom format the slashes stand for the current culture's date separator,
            // so the shown separator can differ from '/' on some devices.
            dateTextView.Text = item.Date.ToString("yyyy/MM/dd");
            directorTextView.Text = item.DirectorEmployeeStatusName;
            return view;
        }

        /// <summary>
        /// Count and the indexer both read the copied list; a position outside 0 to Count minus 1
        /// throws ArgumentOutOfRangeException from List.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeOtherRequest this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        /// <summary>
        /// Only forwards to BaseAdapter, which tells attached views to redraw; it reloads nothing,
        /// and the copied list stays as it was.
        /// </summary>
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Shows EmployeeRequest items in leaverequest_listrow rows, resolving the reason name from the
    /// "Reason" constants and colouring both the director and HR statuses.
    /// </summary>
    public class OtherLeaveRequestListAdapter : BaseAdapter<SolmeVik.HREmployeeMobile.Entity.EmployeeRequest>
    {
        List<SolmeVik.HREmployeeMobile.Entity.EmployeeRequest> items;
        Activity _context;

        /// <summary>
        /// ToList copies the list, so the caller's later edits do not show here, and a null list
        /// throws at once.
        /// </summary>
        public OtherLeaveRequestListAdapter(Activity context, List<SolmeVik.HREmployeeMobile.Entity.EmployeeRequest> employeeOtherRequests)
        {
            this.items = employeeOtherRequests.ToList();
            this._context = context;
        }

        /// <summary>
        /// Row index as id: position 0 gets id 0, position 1 gets id 1.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The reason is looked up before the row view is obtained:
        /// ApplicationUtils.GetConstant("Reason") is called on every GetView, and the constant
        /// whose Value equals ReasonTypeString supplies the reason name.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            EmployeeRequest employeeOther = items[position];
            List<Constant> reasonTypeConstants = ApplicationUtils.GetConstant("Reason");
            // FirstOrDefault yields null when no constant matches; when several match, only the
            // first in list order is used.
            Constant reasonTypeConstant = reasonTypeConstants.Where(
               a => a.Value == employeeOther.ReasonTypeString).FirstOrDefault();
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.leaverequest_listrow, null);

            SmartTextView descriptionTextView = view.FindViewById<SmartTextView>(Resource.Id.description);
            SmartTextView resonTextView = view.FindViewById<SmartTextView>(Resource.Id.reason);
            SmartTextView timeTextView = view.FindViewById<SmartTextView>(Resource.Id.time);
            SmartTextView beginTextView = view.FindViewById<SmartTextView>(Resource.Id.begindate);
            SmartTextView endOTextView = view.FindViewById<SmartTextView>(Resource.Id.enddate);
            SmartTextView hrTextView = view.FindViewById<SmartTextView>(Resource.Id.status);
            SmartTextView directorTextView = view.FindViewById<SmartTextView>(Resource.Id.status1);
            TableRow table3 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table3);
            TableRow table1 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table1);
            SmartTextView commentTextView = view.FindViewById<SmartTextView>(Resource.Id.message);
            TableRow TableRowApprovalComment = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalComment);
            TableRow TableRowApprovalField = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalField);
            // Comment rows are set in both branches, so a recycled row is shown or hidden
            // according to the current request alone.
            if (!string.IsNullOrEmpty(employeeOther.DirectorEmployeeComment))
            {
                TableRowApprovalComment.Visibility = ViewStates.Visible;
                TableRowApprovalField.Visibility = ViewStates.Visible;
                commentTextView.Text = employeeOther.DirectorEmployeeComment;
            }
            else
            {
                TableRowApprovalComment.Visibility = ViewStates.Gone;
                TableRowApprovalField.Visibility = ViewStates.Gone;
                commentTextView.Text = string.Empty;
            }
            // Exact "Pending" is orange, exact "Approved" dark green, anything else (null
            // included) red; the same rule follows for the HR status.
            if (employeeOther.DirectorEmployeeStatus == "Pending")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Orange);
            }else if(employeeOther.DirectorEmployeeStatus == "Approved")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            // The HR colour is chosen from HREmployeeStatus, but the text put in hrTextView comes
            // from HRStatusName, a different property.
            if (employeeOther.HREmployeeStatus == "Pending")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if(employeeOther.HREmployeeStatus == "Approved")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            // Both tables are set visible on every call, so they show whatever state the recycled
            // row had.
            table3.Visibility = ViewStates.Visible;
            table1.Visibility = ViewStates.Visible;
            descriptionTextView.Text = employeeOther.Description;
            // The null-conditional leaves the reason text null when no constant matched, instead
            // of throwing.
            resonTextView.Text = reasonTypeConstant?.Name;
            // When ReasonPkId equals 10, both the total time here and the end date below show " -
            // " in place of the stored values; any other id shows them as given.
            timeTextView.Text = employeeOther.ReasonPkId == 10L ? " - " : employeeOther.TotalTime;
            // Begin and end are shown as the strings the entity holds, with no date formatting
            // applied here.
            beginTextView.Text = employeeOther.BeginDateTime;
            endOTextView.Text = employeeOther.ReasonPkId == 10L ? " - " : employeeOther.EndDateTime;
            hrTextView.Text = employeeOther.HRStatusName;
            directorTextView.Text = employeeOther.DirectorEmployeeStatusName;
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override SolmeVik.HREmployeeMobile.Entity.EmployeeRequest this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Shows vacations for approval in vacationrequest_listrow rows with employee, position, dates,
    /// split count and days, and tints the girlutsTanilttsuulah block by posting state.
    /// </summary>
    public class ApproveVacationListAdapter : BaseAdapter<EmployeeVacation>
    {
        List<EmployeeVacation> items;
        Activity _context;

        /// <summary>
        /// ToList copies the list, so the caller's later edits are not seen, and a null list throws
        /// at once.
        /// </summary>
        public ApproveVacationListAdapter(Activity context, List<EmployeeVacation> employeeVacations)
        {
            this.items = employeeVacations.ToList();
            this._context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// VacationListAdapter shares this layout, but this method fills the employee and position
        /// fields and the girlutsTanilttsuulah block and leaves the status and comment views
        /// untouched.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.vacationrequest_listrow, null);
            EmployeeVacation item = items[position];

            TableRow table1 = view.FindViewById<TableRow>(Resource.Id.TableApprove1);
            TableRow table3 = view.FindViewById<TableRow>(Resource.Id.TableApprove3);
            SmartTextView employeeTextView = view.FindViewById<SmartTextView>(Resource.Id.employee);
            SmartTextView positionTextView = view.FindViewById<SmartTextView>(Resource.Id.position);
            SmartTextView beginTextView = view.FindViewById<SmartTextView>(Resource.Id.begindate);
            SmartTextView endOTextView = view.FindViewById<SmartTextView>(Resource.Id.enddate);
            SmartTextView splitTextView = view.FindViewById<SmartTextView>(Resource.Id.splitcount);
            SmartTextView vacationDayTextView = view.FindViewById<SmartTextView>(Resource.Id.day);
            LinearLayout Table = view.FindViewById<Android.Widget.LinearLayout>(Resource.Id.girlutsTanilttsuulah);
            // The block and both tables are made visible on each call, so they show whatever state
            // a recycled row had.
            Table.Visibility = ViewStates.Visible;
            table3.Visibility = ViewStates.Visible;
            table1.Visibility = ViewStates.Visible;
            employeeTextView.Text = item.EmployeeName;
            positionTextView.Text = item.PositionName;
            beginTextView.Text = item.MinDate.ToString("yyyy/MM/dd");
            endOTextView.Text = item.MaxDate.ToString("yyyy/MM/dd");
            // Split count and days are turned into text with ToString, so a count of 2 appears as
            // "2".
            splitTextView.Text = item.SplitVacationCount.ToString();
            vacationDayTextView.Text = item.VacationDay.ToString();
            // Only the exact string "Y" counts as posted and gives green; "y", "N", null or
            // anything else gives orange. Both branches set the colour, so a recycled row never
            // keeps the last one.
            if(item.IsPosted == "Y")
            {
                Table.SetBackgroundColor(Android.Graphics.Color.Green);
            }
            else
            {
                Table.SetBackgroundColor(Android.Graphics.Color.Orange);
            }
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeVacation this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
    /// <summary>
    /// Shows SeminarListModel items in listview_item_layout rows: document, company, dates,
    /// certificate flag, state, start time, total time and the employee's cost.
    /// </summary>
    public class EmployeeSeminarListAdapter : BaseAdapter<SeminarListModel>
    {
        List<SeminarListModel> items;
        Activity _context;

        public EmployeeSeminarListAdapter(Activity context, List<SeminarListModel> seminarLists)
        {
            // ToList copies the list, so the caller's later edits are not seen, and a null list
            // throws at once.
            this.items = seminarLists.ToList();
            this._context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Every field is overwritten on each call, so no text from a recycled row survives into
        /// the new one.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.listview_item_layout, null);
            SeminarListModel item = items[position];
            SmartTextView documentDescTextView = view.FindViewById<SmartTextView>(Resource.Id.tv_listitem_documentDesc);
            SmartTextView seminarCompanyNameTextView = view.FindViewById<SmartTextView>(Resource.Id.tv_listitem_seminarCompanyName);
            SmartTextView beginDateTextView = view.FindViewById<SmartTextView>(Resource.Id.begindate);
            SmartTextView endDateTextView = view.FindViewById<SmartTextView>(Resource.Id.enddate);
            SmartTextView isHaveCertificateTextView = view.FindViewById<SmartTextView>(Resource.Id.tv_listitem_isHaveCertificate);
            SmartTextView stateTextView = view.FindViewById<SmartTextView>(Resource.Id.tv_listitem_seminarState);
            SmartTextView totalTimeTextView = view.FindViewById<SmartTextView>(Resource.Id.time);
            SmartTextView costTextView = view.FindViewById<SmartTextView>(Resource.Id.tv_listitem_cost);
            SmartTextView beginTimeTextView = view.FindViewById<SmartTextView>(Resource.Id.begintime);
            
            documentDescTextView.Text = item.DocumentDesc;
            seminarCompanyNameTextView.Text = item.SeminarCompanyName;
            beginDateTextView.Text = item.BeginDate.ToString("yyyy/MM/dd");
            endDateTextView.Text = item.EndDate.ToString("yyyy/MM/dd");
            // Exactly "Y" picks the first fixed label; any other value, null included, picks the
            // second.
            isHaveCertificateTextView.Text = item.IsHaveCertificate == "Y" ? "Тийм" : "Үгүй";
            stateTextView.Text = item.SeminarState;
            beginTimeTextView.Text = item.BeginTime;
            // The #0.# pattern keeps at least one integer digit and at most one decimal place,
            // rounding further digits, so 8 shows as "8", 7.5 as "7.5" and 0.46 as "0.5".
            totalTimeTextView.Text = string.Format("{0:#0.#}", item.TotalTime);
            // EmployeeAmount is turned into text by Conversion.ToCurrencyString, with 2 passed as
            // its second argument.
            costTextView.Text = FENVOTRO.Utils.Conversion.ToCurrencyString(item.EmployeeAmount, 2);
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override SeminarListModel this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
    /// <summary>
    /// Feeds TagModel items to listview_spinner_item rows, showing each tag's name and its count.
    /// </summary>
    class TagModelAdapter : BaseAdapter<HREmployeeMobile.Entity.TagModel>
    {

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, and Count and GetView read it live,
        /// so edits the caller makes to that list appear on the next redraw.
        /// </summary>
        List<HREmployeeMobile.Entity.TagModel> items;
        Activity context;
        /// <summary>
        /// Static, so one slot is shared by every TagModelAdapter instance; GetView stores each row
        /// it returns here, so it holds the last row built by any of them.
        /// </summary>
        public static View view;
        public TagModelAdapter(Activity context, List<HREmployeeMobile.Entity.TagModel> items)
        {
            this.context = context;
            // A null list is accepted here and only fails, with NullReferenceException, when Count
            // or GetView first reads it.
            this.items = items;
        }


        /// <summary>
        /// Row index as id, so position 5 gets id 5.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override HREmployeeMobile.Entity.TagModel this[int position]
        {

            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        /// <summary>
        /// Reuses convertView or inflates a new row, then sets only the name and count texts;
        /// nothing else in the row is changed.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            HREmployeeMobile.Entity.TagModel item = items[position];
            view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.listview_spinner_item, null);
            }
            view.FindViewById<TextView>(Resource.Id.textView1).Text = item.TagName;
            // TagCount is shown through ToString, so a count of 12 appears as "12".
            view.FindViewById<TextView>(Resource.Id.textViewCount).Text = item.TagCount.ToString();
            return view;
        }
    }
    /// <summary>
    /// Shows the employee's own vacations in vacationrequest_listrow rows with dates, split count,
    /// days, HR and director statuses and any director comment.
    /// </summary>
    public class VacationListAdapter : BaseAdapter<EmployeeVacation>
    {
        List<EmployeeVacation> items;
        Activity _context;

        /// <summary>
        /// ToList copies the list, so the caller's later edits are not seen, and a null list throws
        /// at once.
        /// </summary>
        public VacationListAdapter(Activity context, List<EmployeeVacation> employeeVacations)
        {
            this.items = employeeVacations.ToList();
            this._context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Uses the same layout as ApproveVacationListAdapter but fills only the date, count,
        /// status and comment views, leaving the employee, position and girlutsTanilttsuulah views
        /// as the layout defines them.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.vacationrequest_listrow, null);
            EmployeeVacation item = items[position];
            SmartTextView beginTextView = view.FindViewById<SmartTextView>(Resource.Id.begindate);
            SmartTextView endOTextView = view.FindViewById<SmartTextView>(Resource.Id.enddate);
            SmartTextView splitTextView = view.FindViewById<SmartTextView>(Resource.Id.splitcount);
            SmartTextView vacationDayTextView = view.FindViewById<SmartTextView>(Resource.Id.day);
            SmartTextView hrTextView = view.FindViewById<SmartTextView>(Resource.Id.status);
            SmartTextView directorTextView = view.FindViewById<SmartTextView>(Resource.Id.status1);
            TableRow table3 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table3);
            TableRow table1 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table1);
            SmartTextView commentTextView = view.FindViewById<SmartTextView>(Resource.Id.message);
            TableRow TableRowApprovalComment = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalComment);
            TableRow TableRowApprovalField = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalField);
            // Rows and text are set in both branches, so a recycled row shows a comment only when
            // the current vacation has a non-empty one.
            if (!string.IsNullOrEmpty(item.DirectorEmployeeComment))
            {
                TableRowApprovalComment.Visibility = ViewStates.Visible;
                TableRowApprovalField.Visibility = ViewStates.Visible;
                commentTextView.Text = item.DirectorEmployeeComment;
            }
            else
            {
                TableRowApprovalComment.Visibility = ViewStates.Gone;
                TableRowApprovalField.Visibility = ViewStates.Gone;
                commentTextView.Text = string.Empty;
            }
            // Exact "Pending" gives orange, exact "Approved" dark green, anything else red, for
            // both the director and the HR status.
            if (item.DirectorEmployeeStatus == "Pending")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if (item.DirectorEmployeeStatus == "Approved")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            // The HR colour is chosen from HREmployeeStatus, while the text comes from
            // HREmployeeStatusName.
            if (item.HREmployeeStatus == "Pending")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if (item.HREmployeeStatus == "Approved")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            table3.Visibility = ViewStates.Visible;
            table1.Visibility = ViewStates.Visible;
            // Dates use yyyy/MM/dd, where '/' is the culture's date separator.
            beginTextView.Text = item.MinDate.ToString("yyyy/MM/dd");
            endOTextView.Text = item.MaxDate.ToString("yyyy/MM/dd");
            splitTextView.Text = item.SplitVacationCount.ToString();
            vacationDayTextView.Text = item.VacationDay.ToString();
            hrTextView.Text = item.HREmployeeStatusName;
            directorTextView.Text = item.DirectorEmployeeStatusName;
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeVacation this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Shows EmployeeLeave items in leaverequest_listrow rows, the layout
    /// OtherLeaveRequestListAdapter also uses, filling the reason column from LeaveSalaryStatusName
    /// instead of a looked-up constant.
    /// </summary>
    public class LeaveListAdapter : BaseAdapter<EmployeeLeave>
    {
        List<EmployeeLeave> items;
        Activity _context;

        /// <summary>
        /// ToList copies the list, so the caller's later edits are not seen, and a null list throws
        /// at once.
        /// </summary>
        public LeaveListAdapter(Activity context, List<EmployeeLeave> employeeLeaves)
        {
            this.items = employeeLeaves.ToList();
            this._context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old visibility and colours, so each of them is set again
            // below.
            View view = convertView ??
                    this._context.LayoutInflater.Inflate(Resource.Layout.leaverequest_listrow, null);
            EmployeeLeave item = items[position];

            SmartTextView descriptionTextView = view.FindViewById<SmartTextView>(Resource.Id.description);
            SmartTextView resonTextView = view.FindViewById<SmartTextView>(Resource.Id.reason);
            SmartTextView timeTextView = view.FindViewById<SmartTextView>(Resource.Id.time);
            SmartTextView beginTextView = view.FindViewById<SmartTextView>(Resource.Id.begindate);
            SmartTextView endOTextView = view.FindViewById<SmartTextView>(Resource.Id.enddate);
            SmartTextView hrTextView = view.FindViewById<SmartTextView>(Resource.Id.status);
            SmartTextView directorTextView = view.FindViewById<SmartTextView>(Resource.Id.status1);
            TableRow table3 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table3);
            TableRow table1 = view.FindViewById<Android.Widget.TableRow>(Resource.Id.Table1);
            SmartTextView commentTextView = view.FindViewById<SmartTextView>(Resource.Id.message);
            TableRow TableRowApprovalComment = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalComment);
            TableRow TableRowApprovalField = view.FindViewById<Android.Widget.TableRow>(Resource.Id.TableRowApprovalField);
            // With a non-empty comment the approval rows are shown and filled; otherwise they
            // become Gone and the text is cleared.
            if (!string.IsNullOrEmpty(item.DirectorEmployeeComment))
            {
                TableRowApprovalComment.Visibility = ViewStates.Visible;
                TableRowApprovalField.Visibility = ViewStates.Visible;
                commentTextView.Text = item.DirectorEmployeeComment;
            }
            else
            {
                TableRowApprovalComment.Visibility = ViewStates.Gone;
                TableRowApprovalField.Visibility = ViewStates.Gone;
                commentTextView.Text = string.Empty;
            }
            // Exact "Pending" is orange, exact "Approved" dark green, anything else red; the HR
            // status below follows the same rule.
            if (item.DirectorEmployeeStatus == "Pending")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if (item.DirectorEmployeeStatus == "Approved")
            {
                directorTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                directorTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            if (item.HREmployeeStatus == "Pending")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Orange);
            }
            else if (item.HREmployeeStatus == "Approved")
            {
                hrTextView.SetTextColor(Android.Graphics.Color.DarkGreen);
            }
            else
            {
                hrTextView.SetTextColor(Android.Graphics.Color.Red);
            }
            table3.Visibility = ViewStates.Visible;
            table1.Visibility = ViewStates.Visible;
            table3.Visibility = ViewStates.Visible;
            table1.Visibility = ViewStates.Visible;
            descriptionTextView.Text = item.Description;
            resonTextView.Text = item.LeaveSalaryStatusName;
            // Time, begin and end are shown as given, with no special case for any reason id.
            timeTextView.Text = item.TotalTime;
            beginTextView.Text = item.BeginDateTime;
            endOTextView.Text = item.EndDateTime;
            hrTextView.Text = item.HREmployeeStatusName;
            directorTextView.Text = item.DirectorEmployeeStatusName;
            return view;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeLeave this[int position]
        {
            get { return items[position]; }
        }
        public Filter Filter { get; private set; }
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Feeds StatusTag names to listview_spinner_item rows and hides the count view in every row.
    /// </summary>
    class StatusTagAdapter : BaseAdapter<HREmployeeMobile.Entity.StatusTag>
    {
        List<HREmployeeMobile.Entity.StatusTag> items;
        Activity context;
        /// <summary>
        /// Static, so one slot is shared by all instances; it holds the last row GetView returned.
        /// </summary>
        public static View view;
        public StatusTagAdapter(Activity context, List<HREmployeeMobile.Entity.StatusTag> items)
        {
            this.context = context;
            // Keeps the caller's list itself, so Count and GetView see the caller's later changes.
            this.items = items;
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override HREmployeeMobile.Entity.StatusTag this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Reuses convertView or inflates a new row, then sets the name and hides the count.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            HREmployeeMobile.Entity.StatusTag item = items[position];
            view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.listview_spinner_item, null);
            }
            view.FindViewById<TextView>(Resource.Id.textView1).Text = item.Name;
            // Gone removes the count from the layout as well as from sight; it is set on every
            // row, so recycled rows stay alike.
            view.FindViewById<TextView>(Resource.Id.textViewCount).Visibility = Android.Views.ViewStates.Gone;
            return view;
        }
    }
    /// <summary>
    /// Feeds TeamTagModel items to listview_spinner_item rows, showing each name with its
    /// TeamCount.
    /// </summary>
    class TeamTagModelAdapter : BaseAdapter<HREmployeeMobile.Entity.TeamTagModel>
    {
        List<HREmployeeMobile.Entity.TeamTagModel> items;
        Activity context;
        /// <summary>
        /// Static, so one slot is shared by all instances; it holds the last row GetView returned.
        /// </summary>
        public static View view;
        public TeamTagModelAdapter(Activity context, List<HREmployeeMobile.Entity.TeamTagModel> items)
        {
            this.context = context;
            // Keeps the caller's list itself, so Count and GetView see the caller's later changes.
            this.items = items;
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override HREmployeeMobile.Entity.TeamTagModel this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        /// <summary>
        /// Reuses convertView or inflates a new row, then sets the name and the count, so a
        /// TeamCount of 4 appears as "4".
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            HREmployeeMobile.Entity.TeamTagModel item = items[position];
            view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.listview_spinner_item, null);
            }
            view.FindViewById<TextView>(Resource.Id.textView1).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.textViewCount).Text = item.TeamCount.ToString();
            return view;
        }
    }
}
