/*
 * Lists an employee's decisions, reusing the contract row layout, and lets the user download a
 * decision's attached file. GetView fills one row per decision with number, type, dates and file
 * name. On a freshly inflated row it wires the download button to look up the decision at the
 * position held in the button's Tag and pass its document id to DownloadFile. DownloadFile fetches
 * the file's server path through the business layer, builds an HTTP address from the current
 * connection info and queues it with Android's DownloadManager.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeeDecisionAdapter : BaseAdapter<DecisionListModel>
    {
        #region Data members

        private List<DecisionListModel> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        public EmployeeDecisionAdapter(Activity context, List<DecisionListModel> decisionLists)
        {
            // ToList keeps a private copy; a null argument throws.
            items = decisionLists.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Math.Max keeps the view type count at least 1 for an empty list, as ListView requires;
        /// with one type per position, a row is recycled only for its own position.
        /// </summary>
        public override int ViewTypeCount => Math.Max(1, Count);

        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The contract layout's ids are reused here: lblContractType carries the decision type
            // name.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.TableRowConractList, null);
            DecisionListModel decision = items[position];
            Droid.Controls.SmartTextView lblDecisionNumber = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblNumber);
            Droid.Controls.SmartTextView lblDecisionTypeName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblContractType);
            Droid.Controls.SmartTextView lblDocumentDate = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblDate);
            Droid.Controls.SmartTextView lblBeginDate = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblBeginDate);
            Droid.Controls.SmartTextView lblEndDate = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblEndDate);
            Droid.Controls.SmartTextView lblFileName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.lblFileName);
            Droid.Controls.SmartButton btnFileDownload = view.FindViewById<Droid.Controls.SmartButton>(Resource.Id.btnFileDownload);
            TableRow tableRowFileName = view.FindViewById<TableRow>(Resource.Id.tableRowFileName);
            TableRow tableRowEndDate = view.FindViewById<TableRow>(Resource.Id.tableRowEndDate);
            TableRow tableRowBeginDate = view.FindViewById<TableRow>(Resource.Id.tableRowBeginDate);

            // Both dates are nullable here; a missing date is shown as "_".
            if (decision.BeginDate == null)
            {
                lblBeginDate.Text = "_";
            }
            else
            {
                lblBeginDate.Text = decision.BeginDate == null ? null : decision.BeginDate.Value.ToString("yyyy/MM/dd");
            }
            if (decision.EndDate == null)
            {
                lblEndDate.Text = "_";
            }
            else
            {
                lblEndDate.Text = decision.EndDate == null ? null : decision.EndDate.Value.ToString("yyyy/MM/dd");
            }
            lblDecisionNumber.Text = decision.DocumentNumber;
            lblDecisionTypeName.Text = decision.DecisionTypeName;
            lblDocumentDate.Text = decision.DocumentDate.ToString("yyyy/MM/dd");
            lblFileName.Text = decision.FileName;
            // Only the exact string "Y" shows the file name row; other values leave it as the
            // layout or this position's earlier bind left it.
            if (decision.HasAttachedFile == "Y")
            {
                tableRowFileName.Visibility = ViewStates.Visible;
            }
            // The position is stored instead of a document id and resolved against items when
            // clicked, so the lookup uses the adapter's list at click time.
            btnFileDownload.Tag = position;
            // One handler per inflated row; because the Tag is updated on every bind, that handler
            // always follows the row's current position.
            if (convertView == null)
            {
                btnFileDownload.Click += (a, b) =>
                {
                    DownloadFile(items[(int)((View)a).Tag].DocumentPkId);
                };
            }
            return view;
        }

        /// <summary>
        /// async void, so it cannot be awaited. Failures from the business call or DownloadManager
        /// are caught and shown with ShowError. The finally block always closes the loading
        /// indicator, also after the early return for a missing file.
        /// </summary>
        public async void DownloadFile(long documentPkId)
        {
            FileData fileData = new FileData();
            try
            {
                Droid.Controls.UserInterfaceUtils.ShowLoading(_context);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    fileData = await businessLogic.DownloadFile(documentPkId);
                }
                if (string.IsNullOrEmpty(fileData.FileUrl))
                {
                    Droid.Controls.UserInterfaceUtils.ShowNotificationWarning(_context, "Файл олдсонгүй.", "Анхааруулга");
                    return;
                }
                string url = string.Format("http://{0}:{1}/{2}",
                    ApplicationController.CurrentConnectionInfo.ApplicationServer,
                    ApplicationController.CurrentConnectionInfo.ApplicationPort, fileData.FileUrl);
                DownloadManager downloadManager = (DownloadManager)_context.ApplicationContext.GetSystemService(Context.DownloadService);
                DownloadManager.Request request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
                request.SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile).SetAllowedOverRoaming(true);
                // Overrides the true from the previous call, so the request does not download
                // while roaming.
                request.SetAllowedOverRoaming(false);
                request.SetTitle(fileData.FileName);
                // Only the file name part is kept, so a FileName of "docs/d.pdf" is saved as d.pdf
                // in the public Downloads folder.
                request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads.ToString(), "/" + System.IO.Path.GetFileName(fileData.FileName));
                request.SetDescription("Файл татагдаж байна..");
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                // Enqueue returns at once; the system service runs the download and reports
                // through its notification.
                long reference = downloadManager.Enqueue(request);
                Droid.Controls.UserInterfaceUtils.ShowNotificationInfo(_context, "Файл татагдаж эхэллээ ..", "Амжилттай.");
            }
            catch (Exception ex)
            {
                Droid.Controls.UserInterfaceUtils.ShowError(_context, ex, "Файл татах үед алдаа гарлаа.");
            }
            finally
            {
                Droid.Controls.UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion

        #region Overrided Members

        public override int Count
        {
            get { return items.Count; }
        }

        public override DecisionListModel this[int position]
        {
            get { return items[position]; }
        }

        #endregion

        #region Properties

        public Filter Filter { get; private set; }

        #endregion

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
