/*
 * Lists an employee's contracts and lets the user download a contract's attached file. GetView
 * fills one row per contract. The first time a row is inflated, it wires the row's download button
 * to DownloadFile, reading the contract's document id from the button's Tag. DownloadFile gets the
 * file's server path from the business layer, builds an HTTP address from the current connection
 * info and queues it with Android's DownloadManager. Each position has its own view type, so a
 * reused row only comes back for the same contract.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeeContractAdapter : BaseAdapter<ContractListModel>
    {
        #region Data members

        private List<ContractListModel> items;
        private readonly Activity _context;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves items and _context null; Count, GetView and DownloadFile throw on such an
        /// instance.
        /// </summary>
        public EmployeeContractAdapter()
        {

        }
        public EmployeeContractAdapter(Activity context, List<ContractListModel> contractLists)
        {
            // ToList keeps a private copy; a null argument throws.
            items = contractLists.ToList();
            _context = context;
        }

        #endregion

        #region BaseMembers

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.TableRowConractList, null);
            ContractListModel contract = items[position];
            SmartTextView lblContractNumber = view.FindViewById<SmartTextView>(Resource.Id.lblNumber);
            SmartTextView lblContractTypeName = view.FindViewById<SmartTextView>(Resource.Id.lblContractType);
            SmartTextView lblDocumentDate = view.FindViewById<SmartTextView>(Resource.Id.lblDate);
            SmartTextView lblBeginDate = view.FindViewById<SmartTextView>(Resource.Id.lblBeginDate);
            SmartTextView lblEndDate = view.FindViewById<SmartTextView>(Resource.Id.lblEndDate);
            SmartTextView lblFileName = view.FindViewById<SmartTextView>(Resource.Id.lblFileName);
            SmartButton btnFileDownload = view.FindViewById<SmartButton>(Resource.Id.btnFileDownload);
            TableRow tableRowFileName = view.FindViewById<TableRow>(Resource.Id.tableRowFileName);
            TableRow tableRowEndDate = view.FindViewById<TableRow>(Resource.Id.tableRowEndDate);
            TableRow tableRowBeginDate = view.FindViewById<TableRow>(Resource.Id.tableRowBeginDate);

            lblBeginDate.Text = contract.BeginDate.ToString("yyyy/MM/dd");
            if(contract.EndDate == null)
            {
                // A missing end date is shown as "_" rather than left blank.
                lblEndDate.Text = "_";
            }
            else
            {
                lblEndDate.Text = contract.EndDate?.ToString("yyyy/MM/dd");
            }
            lblContractNumber.Text = contract.DocumentNumber;
            lblContractTypeName.Text = contract.ContractTypeName;
            lblDocumentDate.Text = contract.DocumentDate.ToString("yyyy/MM/dd");
            lblFileName.Text = contract.FileName;
            // Only "Y" shows the file name row; other values leave the row as the layout or this
            // same contract's earlier bind set it.
            if (contract.HasAttachedFile == "Y")
            {
                tableRowFileName.Visibility = ViewStates.Visible;
            }
            // The Tag is rewritten on every bind and read when clicked, so the button downloads
            // the contract now shown.
            btnFileDownload.Tag = contract.DocumentPkId;
            // Handlers go only on freshly inflated rows; adding one on every bind would stack
            // handlers on a reused button and start one download per handler.
            if (convertView == null)
            {
                btnFileDownload.Click += (a, b) =>
                {
                    DownloadFile((long)btnFileDownload.Tag);
                };
            }
            return view;
        }

        /// <summary>
        /// One view type per position; Math.Max keeps the count at 1 for an empty list, since
        /// ListView rejects a count below 1.
        /// </summary>
        public override int ViewTypeCount => Math.Max(1, Count);

        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// async void, so callers cannot await it; failures are caught here and shown with
        /// ShowError.
        /// </summary>
        public async void DownloadFile(long documentPkId)
        {
            FileData fileData = new FileData();
            try
            {
                UserInterfaceUtils.ShowLoading(_context);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    fileData = await businessLogic.DownloadFile(documentPkId);
                }
                // A null or empty FileUrl means no file; the method warns and returns, and the
                // finally block still closes the loading indicator.
                if (string.IsNullOrEmpty(fileData.FileUrl))
                {
                    UserInterfaceUtils.ShowNotificationWarning(_context, "Файл олдсонгүй.", "Анхааруулга");
                    return;
                }
                string url = string.Format("http://{0}:{1}/{2}",
                    ApplicationController.CurrentConnectionInfo.ApplicationServer,
                    ApplicationController.CurrentConnectionInfo.ApplicationPort, fileData.FileUrl);
                DownloadManager downloadManager = (DownloadManager)_context.ApplicationContext.GetSystemService(Context.DownloadService);
                DownloadManager.Request request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
                request.SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile).SetAllowedOverRoaming(true);
                // This overrides the true set just before, so roaming downloads end up disallowed.
                request.SetAllowedOverRoaming(false);
                request.SetTitle(fileData.FileName);
                // GetFileName drops any folder part, so "docs/c.pdf" is saved as c.pdf in the
                // public Downloads folder.
                request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads.ToString(), "/" + System.IO.Path.GetFileName(fileData.FileName));
                request.SetDescription("Файл татагдаж байна..");
                // The system notification stays visible while downloading and after it completes.
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                long reference = downloadManager.Enqueue(request);
                UserInterfaceUtils.ShowNotificationInfo(_context, "Файл татагдаж эхэллээ ..", "Амжилттай.");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(_context, ex, "Файл татах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        #endregion

        #region Overrided Members

        public override int Count
        {
            get { return items.Count; }
        }

        public override ContractListModel this[int position]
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
