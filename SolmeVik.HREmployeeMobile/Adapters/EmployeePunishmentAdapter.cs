/*
 * Lists an employee's punishment records and lets the user download each record's attached file.
 * GetView fills a recycled or new row and shows the file rows only when a file name exists.
 * GetView also attaches a click handler to the row's download button. That handler reads the row
 * position from the button's Tag and passes the item's PkId to DownloadFile. DownloadFile asks the
 * business logic for the file's server path, builds a URL from the current connection info and
 * hands the download to Android's DownloadManager. A loading indicator stays up for the whole
 * attempt.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeePunishmentAdapter : BaseAdapter<EmployeePunishment>
    {
        private List<EmployeePunishment> items;
        private readonly Activity _context;

        public EmployeePunishmentAdapter()
        {
        }

        public EmployeePunishmentAdapter(Activity context, List<EmployeePunishment> list)
        {
            items = list.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_punishment_row,
               null);

            var employeepunishment = items[position];

            var pukishtypetext = view.FindViewById<SmartTextView>(Resource.Id.punishedtypeText);
            var pukishedtext = view.FindViewById<SmartTextView>(Resource.Id.punishedDateText);
            var punshmentText = view.FindViewById<SmartTextView>(Resource.Id.punishmentText);
            var actionText = view.FindViewById<SmartTextView>(Resource.Id.takenActionText);
            var filenametext = view.FindViewById<SmartTextView>(Resource.Id.fileNameText);
            var downloadBtn = view.FindViewById<SmartButton>(Resource.Id.btnPunishDownload);
            var lastrow = view.FindViewById<TableRow>(Resource.Id.lastRow);
            var lastrow1 = view.FindViewById<TableRow>(Resource.Id.lastRow1);

            // A missing punished date shows " - "; otherwise it shows as year/month/day separated
            // by slashes.
            pukishedtext.Text = !employeepunishment.PunishedDate.HasValue ? " - " : employeepunishment.PunishedDate.Value.ToString("yyyy/MM/dd");
            pukishtypetext.Text = employeepunishment.PunishmentTypeName;
            punshmentText.Text = employeepunishment.Punishment;
            actionText.Text = employeepunishment.TakenAction;
            filenametext.Text = employeepunishment.FileName;

            // A null or empty FileName hides both file rows with Gone, so they take no space.
            // Setting both branches matters because recycled rows may come in either state.
            if (!string.IsNullOrEmpty(employeepunishment.FileName))
            {
                lastrow.Visibility = lastrow1.Visibility = ViewStates.Visible;
            }
            else
            {
                lastrow.Visibility = lastrow1.Visibility = ViewStates.Gone;
            }

            // The Tag is refreshed on every bind, so a recycled button always points at the row it
            // now shows.
            downloadBtn.Tag = position;
            // A recycled button already has its handler. Adding it only once keeps one click from
            // starting several downloads.
            if (!downloadBtn.HasOnClickListeners)
            {
                downloadBtn.Click += ((object source, EventArgs e) =>
                {
                    // The item is looked up at click time from the current Tag, not captured when
                    // the handler was made.
                    DownloadFile(items[(int)((View)source).Tag].PkId);
                });
            }

            return view;
        }

        /// <summary>
        /// The method is async void, so callers cannot await it. Any failure is caught here and
        /// shown to the user.
        /// </summary>
        public async void DownloadFile(long pkId)
        {
            FileData fileData = new FileData();

            try
            {
                // The loading indicator is closed in the finally block. That covers success, the
                // early return for a missing file and any exception.
                UserInterfaceUtils.ShowLoading(this._context);

                // The business logic object is disposed as soon as the file data arrives, before
                // the download request is built.
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    fileData = await businessLogic.DownloadPunishmentFile(pkId);
                }

                // A null or empty FileUrl gives a warning and stops; the finally block still
                // closes the loading indicator.
                if (string.IsNullOrEmpty(fileData.FileUrl))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this._context, "Файл олдсонгүй.", "Анхааруулга");
                    return;
                }

                // The URL is plain http. It is built from the connected application server, a
                // colon, its port, a slash and the returned FileUrl.
                var url = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer, ApplicationController.CurrentConnectionInfo.ApplicationPort, fileData.FileUrl);

                // The download goes through Android's system DownloadManager, taken from the
                // application context rather than the activity.
                var downloadManager = (DownloadManager)_context.ApplicationContext.GetSystemService(Context.DownloadService);
                var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
                request.SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile).SetAllowedOverRoaming(true);
                request.SetAllowedOverRoaming(false);
                request.SetTitle(fileData.FileName);

                var downloadFolderPath = Android.OS.Environment.DirectoryDownloads;

                // The file is saved under the public Downloads directory with the server-supplied
                // file name.
                request.SetDestinationInExternalPublicDir($"{downloadFolderPath.ToString()}", $"/{fileData.FileName}");

                request.SetDescription("Файл татагдаж байна..");
                // The system notification stays visible while downloading and after the download
                // completes.
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                
                // Enqueue only queues the download; the success message appears at once, not when
                // the file arrives.
                var referenceId = downloadManager.Enqueue(request);
                UserInterfaceUtils.ShowNotificationInfo(this._context, "Файл татагдаж эхэллээ ..", "Амжилттай.");
            }
            catch (Exception ex)
            {
                // Any exception, from the lookup or from building the request, becomes an error
                // message for the user.
                UserInterfaceUtils.ShowError(this._context, ex, "Файл татах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Count and the indexer read the copied list; a position outside it throws from the List
        /// indexer.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeePunishment this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
