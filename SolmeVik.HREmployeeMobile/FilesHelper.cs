using System.Linq;
using Android.Content;

namespace SolmeVik.HREmployeeMobile
{
    public static class FilesHelper
    {
        /// <summary>
        /// Сонгосон файлын утсан дээрх замыг олно
        /// </summary>
        public static string GetActualPathForFile(Android.Net.Uri uri, Context context)
        {
            if (uri.Scheme == "file")
            {
                return uri.Path;
            }

            // content://com.android.externalstorage.documents/document/primary:Download/file.pdf
            string documentId = System.Uri.UnescapeDataString(uri.Path ?? string.Empty).Split("/document/").LastOrDefault() ?? string.Empty;
            // "primary:" ids map onto the external storage root, so "primary:Download/a.pdf"
            // becomes Download/a.pdf under that root. Other volumes fall through to the query.
            if (documentId.StartsWith("primary:"))
            {
                return System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, documentId.Substring("primary:".Length));
            }
            // Without a _data value the raw URI path is returned. For content URIs that is not a
            // filesystem path.
            return QueryDataColumn(uri, context) ?? uri.Path;
        }

        /// <summary>
        /// Returns null when there is no resolver, cursor, row, column or value, or when the
        /// provider throws a Java exception.
        /// </summary>
        private static string QueryDataColumn(Android.Net.Uri uri, Context context)
        {
            try
            {
                using (var cursor = context.ContentResolver?.Query(uri, new[] { Android.Provider.MediaStore.MediaColumns.Data }, null, null, null))
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        int index = cursor.GetColumnIndex(Android.Provider.MediaStore.MediaColumns.Data);
                        if (index >= 0 && !cursor.IsNull(index))
                        {
                            return cursor.GetString(index);
                        }
                    }
                }
            }
            catch (Java.Lang.Exception)
            {
            }
            return null;
        }
    }
}
