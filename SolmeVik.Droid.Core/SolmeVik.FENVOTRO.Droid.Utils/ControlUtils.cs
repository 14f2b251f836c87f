using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using SolmeVik.Droid.Core;

namespace SolmeVik.FENVOTRO.Droid.Utils
{
    /// <summary>
    /// Програмын өнгө, дүрс (brand color, icon)
    /// </summary>
    public class ControlUtils
    {
        /// <summary>
        /// Application-wide defaults; because they are static, setting them at startup changes
        /// every screen.
        /// </summary>
        public static Color BrandColor { get; set; } = Color.Rgb(0, 158, 218);
        public static Color BrandColor2 { get; set; } = Color.Rgb(0, 99, 155);
        public static Color SuccessColor { get; set; } = Color.Rgb(76, 175, 80);
        public static Color PositiveColor { get; set; } = Color.Rgb(139, 195, 74);
        public static Color CriticalColor { get; set; } = Color.Rgb(220, 89, 95);
        public static Color WarningColor { get; set; } = Color.Rgb(255, 152, 0);
        public static Color FocusedColor { get; set; } = Color.Rgb(238, 238, 238);
        public static Color FocusedRowBackColor { get; set; } = Color.Rgb(225, 240, 250);

        /// <summary>
        /// Нэвтрэх цонхны лого (drawable нэр)
        /// </summary>
        public static string LoginIcon { get; set; }
        public static bool IsUseCustomColorIcon { get; set; }
        public static bool IsUseCustomPermissionButton { get; set; }

        public static Color GetColor(Context context, string colorName)
        {
            return ResourcesUtils.GetColor(context, colorName);
        }

        public static Bitmap ConvertToBitmap(Context context, string drawableName, int width, int height, Color color)
        {
            // Mutate comes before tinting, so other uses of the same drawable keep their original
            // color.
            Drawable drawable = ResourcesUtils.SetTint(ContextCompat.GetDrawable(context, ResourcesUtils.GetIdentifier(context, drawableName, ResourcesUtils.Drawable)).Mutate(), color);
            Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            drawable.SetBounds(0, 0, width, height);
            drawable.Draw(new Canvas(bitmap));
            return bitmap;
        }

        /// <summary>
        /// The drawable is rasterized to width by height first, and the tint is applied to that
        /// bitmap copy.
        /// </summary>
        public static Drawable GetAlertDrawable(Context context, string drawableName, int alertCount, int width, int height, int color)
        {
            return ResourcesUtils.SetTint(ResourcesUtils.GetDrawable(context, drawableName, width, height), color);
        }
    }
}
