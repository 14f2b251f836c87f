/*
 * Looks up Android resources by name at runtime and builds tinted, resized or Base64-converted
 * images from them. GetIdentifier is the shared path: the view, drawable, logo and color helpers
 * all turn a name into a resource id through it before calling the Android API, so its lowercasing
 * rule decides which resources are found.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Util;
using SolmeVik.FENVOTRO.Droid.Utils;
using System;
using System.IO;

namespace SolmeVik.Droid.Core
{
	public static class ResourcesUtils
	{
		public const string Menu = "menu";
		public const string Layout = "layout";
		public const string String = "string";
		public const string Id = "id";
		public const string Drawable = "drawable";
		public const string Style = "style";
		public const string Color = "color";

		/// <summary>
		/// Names are lowercased except for ids and colors, and the type is always lowercased, so
		/// ("Ui_Logo", "drawable") looks up drawable/ui_logo in the app's own package. Appending
		/// string.Empty turns a null name into an empty string before ToLower.
		/// </summary>
		public static int GetIdentifier(Context context, string name, string defType)
		{
			if (defType != Id && defType != Color)
			{
				name = name + string.Empty;
				name = name.ToLower();
			}
			return context.Resources.GetIdentifier(name, (defType + string.Empty).ToLower(), context.PackageName);
		}

		public static Drawable GetColoredImage(Drawable drawable, Color color)
		{
			Drawable testdrawable = DrawableCompat.Wrap(drawable);
			DrawableCompat.SetTint(testdrawable, (int)color);
			return testdrawable;
		}

		public static int GetAppLogoIdentifier(Context context)
		{
			int resourceId = GetIdentifier(context, ControlUtils.LoginIcon, Drawable);
			// Resources.GetIdentifier returns 0 when nothing matches, so a missing login icon
			// falls back to the ui_logo drawable; 0 can still come back if neither exists.
			if (resourceId == 0)
			{
				resourceId = GetIdentifier(context, "ui_logo", Drawable);
			}
			return resourceId;
		}

		public static Drawable GetDrawable(Context context, string image, int widthPixels, int heightPixels)
		{
			// Mutate keeps the SetBounds call below from changing state shared with other users of
			// the same drawable.
			Drawable drawable = ContextCompat.GetDrawable(context, GetIdentifier(context, image, Drawable)).Mutate();

			// The drawable is rasterized at exactly the requested size in 32-bit ARGB, so 48 by 48
			// pixels takes 48*48*4 = 9216 bytes.
			Bitmap mutableBitmap = Bitmap.CreateBitmap(widthPixels, heightPixels, Bitmap.Config.Argb8888);

			Canvas canvas = new Canvas(mutableBitmap);
			drawable.SetBounds(0, 0, widthPixels, heightPixels);
			drawable.Draw(canvas);

			return new BitmapDrawable(context.Resources, mutableBitmap);

		}

		public static Color GetColor(Context context, string name)
		{
			Color color = new Color(ContextCompat.GetColor(context, GetIdentifier(context, name, Color)));
			return color;
		}

		public static Drawable SetTint(Drawable d, int color)
		{
			Drawable wrappedDrawable = DrawableCompat.Wrap(d);
			DrawableCompat.SetTint(wrappedDrawable, color);
			return wrappedDrawable;
		}

		public static T FindViewById<T>(Android.App.Activity context, string name) where T : Android.Views.View
		{
			return context.FindViewById<T>(GetIdentifier(context, name, Id));
		}

		public static T FindViewById<T>(Android.App.Dialog dialog, string name) where T : Android.Views.View
		{
			return dialog.FindViewById<T>(GetIdentifier(dialog.Context, name, Id));
		}

		public static T FindViewById<T>(Android.Views.View dialog, string name) where T : Android.Views.View
		{
			return dialog.FindViewById<T>(GetIdentifier(dialog.Context, name, Id));
		}
		
		public static T FindViewById<T>(Android.App.Activity context, int resourceId) where T : Android.Views.View
		{
			return context.FindViewById<T>(resourceId);
		}

		public static Bitmap Base64ToBitmap(this string base64String)
		{
			byte[] _image = Base64.Decode(base64String, Base64Flags.Default);
			return BitmapFactory.DecodeByteArray(_image, 0, _image.Length);
		}

		public static string BitmapToBase64(this Bitmap imageIn)
		{
			using (var bytes = new MemoryStream())
			{
				// PNG is lossless, so the quality argument of 0 does not reduce the image.
				imageIn.Compress(Bitmap.CompressFormat.Png, 0, bytes);
				byte[] byteArray = bytes.ToArray();
				return Convert.ToBase64String(byteArray);
			}
		}
	}
}
