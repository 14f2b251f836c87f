using Android.App;
using Android.Views;

namespace SolmeVik.Droid.Core
{
	/// <summary>
	/// Extension forms that find a view by its id resource name, which is matched without
	/// lowercasing.
	/// </summary>
	public static class ViewExtension
	{
		public static T FindViewById<T>(this Activity activity, string name) where T : View
		{
			return ResourcesUtils.FindViewById<T>(activity, name);
		}

		public static T FindViewById<T>(this Dialog dialog, string name) where T : View
		{
			return ResourcesUtils.FindViewById<T>(dialog, name);
		}

		public static T FindViewById<T>(this View view, string name) where T : View
		{
			return ResourcesUtils.FindViewById<T>(view, name);
		}
	}
}
