using System;
using Android.Content;

namespace SolmeVik.Droid.Controls
{
	/// <summary>
	/// Lets callers write ex.ShowError(context) instead of calling UserInterfaceUtils directly.
	/// </summary>
	public static class ExceptionExtension
	{
		/// <summary>
		/// When no title is given, the fixed default literal is used.
		/// </summary>
		public static void ShowError(this Exception ex, Context context, string title = "Алдаа")
		{
			UserInterfaceUtils.ShowError(context, ex, title);
		}
	}
}
