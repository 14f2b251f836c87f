using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;

namespace SolmeVik.HREmployeeMobile
{
    /// <summary>
    /// Static helpers used across the app's screens: date text, day names, quarters, distance
    /// between coordinates, QR bitmaps, the employee filter and notifications that are sent without
    /// waiting.
    /// </summary>
    public static class HRMobileUtils
    {
        /// <summary>
        /// The order must follow DayOfWeek numbering, Sunday = 0 through Saturday = 6, because
        /// DayName indexes this array directly with the enum value.
        /// </summary>
        static readonly string[] dayNames = { "Ням", "Даваа", "Мягмар", "Лхагва", "Пүрэв", "Баасан", "Бямба" };

        public static string DateToString(DateTime date)
        {
            // In a .NET custom format, "/" is replaced by the current culture's date separator.
            // Month and day are always padded to two digits.
            return date.ToString("yyyy/MM/dd");
        }

        /// <summary>
        /// Огноо, цагтай бол цагийг нь хамт
        /// </summary>
        public static string DateTimeToString(DateTime date)
        {
            // A value at exactly midnight is shown as a date only, so a real time of 00:00 cannot
            // be displayed. Seconds are always dropped.
            return date.TimeOfDay == TimeSpan.Zero ? DateToString(date) : date.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// Гарагийн нэр
        /// </summary>
        public static string DayName(DayOfWeek dayOfWeek)
        {
            // Defined DayOfWeek values cast to 0–6, which always fits the 7-entry array. Any other
            // cast value throws IndexOutOfRangeException.
            return dayNames[(int)dayOfWeek];
        }

        /// <summary>
        /// Сарын улирал (1-4)
        /// </summary>
        public static int QuarterOfYear(int month)
        {
            // Integer division puts months into groups of three: 1–3 → 1, 4–6 → 2, 12 → 11/3 + 1 =
            // 4. The month is not checked: 13 gives 5, and 0 gives 1 because C# truncates -1/3 to
            // 0.
            return (month - 1) / 3 + 1;
        }

        /// <summary>
        /// Хоёр цэгийн хоорондох зай (метр)
        /// </summary>
        public static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            // Degree differences are converted to radians, since Math.Sin and Math.Cos expect
            // radians.
            double dLat = (lat2 - lat1) * Math.PI / 180;
            double dLon = (lon2 - lon1) * Math.PI / 180;
            // a is the squared half-chord between the points. In exact arithmetic it stays in [0,
            // 1], so both square roots below are defined.
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // The Atan2 form stays accurate for very short distances, where an arcsine of a value
            // near 0 or 1 would lose precision.
            return 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// Encodes the text as a QR code and returns it as an ARGB bitmap with dark modules in
        /// black on white.
        /// </summary>
        public static Bitmap GenerateQr(string qrText)
        {
            // A margin of 0 removes ZXing's quiet zone, so the white space around the code has to
            // come from the layout that shows it. UTF-8 keeps non-ASCII text such as Cyrillic
            // intact.
            var encodingOptions = new Dictionary<ZXing.EncodeHintType, object>
            {
                { ZXing.EncodeHintType.MARGIN, 0 },
                { ZXing.EncodeHintType.CHARACTER_SET, "UTF-8" }
            };
            // 512×512 is the requested size. The matrix dimensions are read back below instead of
            // being assumed.
            var barcodeMatrix = new ZXing.MultiFormatWriter().encode(qrText, ZXing.BarcodeFormat.QR_CODE, 512, 512, encodingOptions);

            // Row-major buffer with one ARGB int per pixel. The pixel at (x, y) is at index y ×
            // width + x.
            int[] pixels = new int[barcodeMatrix.Width * barcodeMatrix.Height];
            for (int y = 0; y < barcodeMatrix.Height; y++)
            {
                for (int x = 0; x < barcodeMatrix.Width; x++)
                {
                    // The matrix is indexed column first, as [x, y]. A true cell is a dark module.
                    pixels[y * barcodeMatrix.Width + x] = barcodeMatrix[x, y] ? Color.Black : Color.White;
                }
            }

            // Argb8888 matches the 32-bit ARGB ints in the pixel buffer.
            Bitmap image = Bitmap.CreateBitmap(barcodeMatrix.Width, barcodeMatrix.Height, Bitmap.Config.Argb8888);
            // The stride equals the width because rows are packed with no padding.
            image.SetPixels(pixels, 0, barcodeMatrix.Width, 0, 0, barcodeMatrix.Width, barcodeMatrix.Height);
            return image;
        }

        /// <summary>
        /// Ажилтны шүүлтийг зөвхөн удирдлагад харуулна. Удирдлага өөрийн хэлтсүүдийн ажилтнаас сонгоно, бусад нь зөвхөн өөрийгөө харна.
        /// </summary>
        public static void IsShowEmployeeFilter(View filterView, CodeEdit cdeEmployee)
        {
            var employee = HREmployeeMobileApplicationController.CurrentEmployee;
            // Builds a quoted, comma-separated list of department ids, such as "'10', '12'". The
            // list is empty when the user directs no department.
            var deps = string.Join(", ", HREmployeeMobileApplicationController.DirectorDepartments.Select(a => string.Format("'{0}'", a.PkId)));

            string criteria;
            // A user who directs no department can only pick themself, and the filter view is
            // hidden.
            if (string.IsNullOrEmpty(deps))
            {
                criteria = string.Format("PkId ={0}", employee.PkId);
            }
            else if (!deps.Contains(string.Format("'{0}'", employee.DepartmentPkId)))
            {
                // The director's own department is not among the directed ones. The OR adds their
                // own record. AND binds tighter than OR, so this reads (state AND department) OR
                // self.
                criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deps + ") OR PkId = " + employee.PkId.ToString();
            }
            else
            {
                // The director's own department is in the list, so their record already matches
                // the department condition.
                criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deps + ")";
            }

            // Visibility uses the same emptiness test as the first branch, so it stays consistent
            // with the chosen criteria.
            filterView.Visibility = string.IsNullOrEmpty(deps) ? ViewStates.Gone : ViewStates.Visible;
            cdeEmployee.SolmeVik.Criteria = criteria;
            // The current employee is preselected in every branch.
            cdeEmployee.FillByPkId(employee.PkId);
        }

        /// <summary>
        /// Ажилтнуудад мэдэгдэл илгээнэ (хариуг хүлээхгүй)
        /// </summary>
        public static async void SendNotificationToUser(string title, string body, List<long> userPkIds, string iOSLink, string androidLink)
        {
            // Every exception, including one from constructing the business logic, is discarded
            // here, so nothing escapes this async void method.
            try
            {
                // The await is inside the using block, so the business logic is disposed only
                // after the send has finished.
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    await businessLogic.SendNotification(userPkIds, title, body, iOSLink, androidLink);
                }
            }
            catch
            {
            }
        }
    }
}
