/*
 * Lists official news headers with a caption, a short note, a creation date and an optional
 * picture, and filters them by search text. GetView fills each row from the current items list.
 * NewsFilter saves the first full list, builds the matching subset in the background (or the whole
 * set for a null search), and PublishResults installs it and refreshes the list. Because the saved
 * list is never replaced, clearing or widening a search brings back hidden rows.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
    public class OfficialNewsListAdapter : BaseAdapter<OfficialNewsHeader>, IFilterable
    {
        /// <summary>
        /// Complete news list, set on the first filtering call.
        /// </summary>
        private List<OfficialNewsHeader> originalData;

        private List<OfficialNewsHeader> items;
        private readonly Activity _context;

        public OfficialNewsListAdapter(Activity context, List<OfficialNewsHeader> officialNews)
        {
            // The adapter works on its own copy of the list made by ToList.
            items = officialNews.ToList();
            _context = context;
            Filter = new NewsFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row view is reused; otherwise the news item layout is inflated.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.item_officialnews, null);
            var directory = items[position];

            var txtCaption    = view.FindViewById<SmartTextView>(Resource.Id.txt_caption);
            var txtCreateDate = view.FindViewById<SmartTextView>(Resource.Id.txt_createdate);
            var txtDesc       = view.FindViewById<SmartTextView>(Resource.Id.txt_desc);
            var image         = view.FindViewById<ImageView>(Resource.Id.image);
            txtCaption.Text    = directory.Caption;
            txtDesc.Text       = directory.ShortNotes;
            // CreatedDate must have a value here; .Value throws when it is null.
            txtCreateDate.Text = HRMobileUtils.DateToString(directory.CreatedDate.Value);

            if (directory.PictureURL != null)
            {
                // The picture path is placed after the application server's host and port, over
                // http.
                var urlForImage = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{directory.PictureURL}";
                FFImageLoading.ImageService.Instance.LoadUrl(urlForImage).Into(image);
            }
            else
            {
                image.SetImageResource(Resource.Drawable.no_image);
            }

            return view;
        }

        public override int Count => items.Count;

        public override OfficialNewsHeader this[int position] => items[position];

        public Filter Filter { get; private set; }

        private class NewsFilter : Android.Widget.Filter
        {
            private readonly OfficialNewsListAdapter _adapter;

            public NewsFilter(OfficialNewsListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var results              = new FilterResults();
                var filteredHolidayCalendarModels = new List<OfficialNewsHeader>();
                // Saves the shown list as the full set on the first search; later publishes assign
                // new lists to items, so this stays complete.
                if (_adapter.originalData == null)
                {
                    _adapter.originalData = _adapter.items;
                }

                // A null search copies the whole saved list into the result, which then goes
                // through the same wrapping as a filtered result.
                if (constraint == null)
                {
                    filteredHolidayCalendarModels.AddRange(_adapter.originalData);
                }
                else if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    var filterString = constraint.ToString().ToLower();
                    // Matches case-insensitively in the caption or the short notes, e.g. "meet"
                    // keeps a caption "Team Meeting". Both fields must be non-null.
                    filteredHolidayCalendarModels.AddRange(_adapter.originalData.Where(a => a.Caption.ToLower().Contains(filterString) || a.ShortNotes.ToLower().Contains(filterString)));
                }

                results.Values = Java.Lang.Object.FromArray(filteredHolidayCalendarModels.Select(r => r.ToJavaObject()).ToArray());
                results.Count  = filteredHolidayCalendarModels.Count;
                // The constraint may be null on this path, hence the null check before disposing.
                constraint?.Dispose();
                return results;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // On the UI thread, the Java array is converted back into news headers for the
                // shown list.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<OfficialNewsHeader>()).ToList();

                _adapter.NotifyDataSetChanged();
                constraint?.Dispose();
                results.Dispose();
            }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
