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
            string documentId = System.Uri.UnescapeDataString(uri.Path ?? string.Empty).Split('/').LastOrDefault() ?? string.Empty;
            if (documentId.StartsWith("primary:"))
            {
                return System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, documentId.Substring("primary:".Length));
            }
            return uri.Path;
        }
    }
}
