/*
 * Shows user messages on Android in two forms: short toasts built from a custom layout, and dialog
 * windows with OK and cancel buttons, plus a non-cancelable loading dialog. The public wrappers
 * choose a MessageType and forward to ShowToast or Show, and both of those close the loading
 * dialog first so it never covers the message. Two static fields hold shared state: loadingDialog,
 * and messageDialog, which each Show call overwrites and which the button handlers point back at
 * their own dialog before closing it. Alert dialogs may also send an error log in the background,
 * found by reflection. Exceptions inside these methods are caught and dropped, so a failure
 * usually means nothing is shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Diagnostics;

namespace SolmeVik.Droid.Controls
{
	public static class UserInterfaceUtils
	{
		public static int TimeOut = 500;
		/// <summary>
		/// The one loading dialog shared by ShowLoading and CloseLoading; it is null until
		/// ShowLoading first runs and keeps its reference after being dismissed.
		/// </summary>
		private static Dialog loadingDialog = null;
		/// <summary>
		/// The most recently created message dialog; CloseMessage dismisses whatever this holds at
		/// the moment it is called.
		/// </summary>
		private static Dialog messageDialog = null;
		/// <summary>
		/// Selects the icon, colors and visible buttons in both Show and ShowToast.
		/// </summary>
		public enum MessageType
		{
			SUCCESS,
			WARNING,
			QUESTION,
			ALERT,
			OTHER
		}

		/// <summary>
		/// Modaless анхааруулга харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="message">Мессэж</param>
		/// <param name="title">Гарчиг</param>
		public static void ShowNotificationWarning(this Context context, string message, string title = "Анхааруулга")
		{
			// Takes the toast path with warning styling; the toast layout shows only an icon and
			// the message text.
			ShowToast(context, MessageType.WARNING, message);
		}
		/// <summary>
		/// Аюулгүй байдлын үүднээс Modaless алдаа мэдэгдэл харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="ex">Exception</param>
		public static void ShowNotificationError(Context context, Exception ex, Action action = null)
		{
			// A message that begins with "\r" is drawn with warning styling instead of alert
			// styling; this path sends no error log.
			ShowToast(context, MessageType.ALERT, ex.Message, action);
		}
		/// <summary>
		/// Modalless амжилттай мэдэгдэл харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="message">Мессэж</param>
		/// <param name="title">Гарчиг</param>
		public static void ShowNotificationInfo(this Context context, string message, string title = "Амжилттай.")
		{
			ShowToast(context, MessageType.SUCCESS, message);
		}
		/// <summary>
		/// Аюулгүй байдлын үүднээс Modal байдлаар анхааруулга харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="message">Мессэж</param>
		/// <param name="title">Гарчиг</param>
		/// <param name="action">Успешнэе дуусахад хийгдэх үйлдэл</param>
		/// <param name="isModal">Дэлгэц хаагдахгүй гэдгийг тодорхойлно</param>
		public static void ShowWarning(Context context, string message, string title = "Анхааруулга", Action action = null, bool isModal = false)
		{
			// isModal true makes the dialog non-cancelable, so the back key cannot close it and
			// only the button does.
			Show(context, MessageType.WARNING, message, title, action, null, null, null, isModal);
		}
		/// <summary>
		/// Modal байдлаар амжилттай мэдэгдэл харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="message">Мессэж</param>
		/// <param name="title">Гарчиг</param>
		/// <param name="action">Успешнэе дуусахад хийгдэх үйлдэл</param>
		public static void ShowInfo(Context context, string message, string title = "Амжилттай.", Action action = null)
		{
			// Only the OK button is shown; action runs when it is pressed, before the dialog is
			// dismissed.
			Show(context, MessageType.SUCCESS, message, title, action);
		}
		/// <summary>
		/// Аюулгүй байдлын үүднээс Modal байдлаар цонх харуулах
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="ex">Exception</param>
		/// <param name="title">Гарчиг</param>
		public static void ShowError(this Context context, Exception ex, string title = "Алдаа")
		{
			// The exception is passed on so that the background error log receives it together
			// with the calling type.
			Show(context, MessageType.ALERT, ex.Message, title, null, ex);
		}
		/// <summary>
		/// Keeps both buttons: action runs on OK, cancelAction runs after dismissal on cancel, and
		/// headerColor replaces the title bar color.
		/// </summary>
		public static void ShowQuestion(Context context, string message, string title = "Асуулт", Action action = null, Action cancelAction = null, Color? headerColor = null)
		{
			Show(context, MessageType.QUESTION, message, title, action, null, cancelAction, headerColor);
		}
		/// <summary>
		/// Modal төрлийн цонх харуулна
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="messagType">Цонхны төрөл</param>
		/// <param name="message">Цонхны мэдэгдлийн контент</param>
		/// <param name="title">Цонхны гарчиг</param>
		/// <param name="func">Үйлдэл</param>
		/// <param name="ex">Алдаа</param>
		/// <param name="cancelFunc">Үйлдэл ХАРИУ Болих үйлдэл</param>
		/// <param name="headerColor">Гарчигны өнгө</param>
		/// <param name="isModal">Дэлгэц хаагдахгүй гэдгийг тодорхойлно</param>
		static void Show(Context context, MessageType messagType, string message, string title,
			Action func = null, Exception ex = null, Action cancelFunc = null, Color? headerColor = null, bool isModal = false)
		{
			try
			{
				// Alert messages starting with "\r" are not logged; a null message makes
				// StartsWith throw, and the outer catch then drops the whole dialog.
				if (messagType == MessageType.ALERT && !message.StartsWith("\r"))
				{
					#region --[Алдааны мэдэгдлийг серер рүү илгээх]
					// Frame 0 is Show and frame 1 the wrapper such as ShowError, so frame 2 is the
					// code that asked for the error; it is read here, on the calling thread,
					// before the async work runs.
					var declaringType = new StackTrace().GetFrame(2).GetMethod().DeclaringType;
					AsyncUtils.RunAsync(delegate ()
					{
						try
						{
							// Type and method are looked up by name at run time; any lookup or
							// call failure is dropped so logging cannot stop the dialog.
							var type = ReflectionUtils.GetType("SolmeVik.FENVOTRO.BusinessLogic", "CommonUtils");
							type.GetMethod("SaveErrorLog").Invoke(null, new object[] { declaringType, ex });
						}
						catch (Exception) { }
					});
					#endregion
				}
				UserInterfaceUtils.CloseLoading();
				// The local dialog keeps this instance for the click handlers, because a later
				// Show call will replace messageDialog.
				Dialog dialog = messageDialog = new Dialog(context);
				messageDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
				messageDialog.SetCancelable(!isModal);
				// Layout and view ids are resolved by name, so MessageDialog must define every id
				// below; a missing view gives null, the next use throws, and no dialog appears.
				messageDialog.SetContentView(ResourcesUtils.GetIdentifier(context, "MessageDialog", "layout"));
				SmartButton btnOk = messageDialog.FindViewById<SmartButton>(ResourcesUtils.GetIdentifier(context, "btnOk", "id"));
				SmartButton btnCancel = messageDialog.FindViewById<SmartButton>(ResourcesUtils.GetIdentifier(context, "btnCancel", "id"));
				TextView tvTitle = messageDialog.FindViewById<TextView>(ResourcesUtils.GetIdentifier(context, "tvTitle", "id"));
				TextView tvMessage = messageDialog.FindViewById<TextView>(ResourcesUtils.GetIdentifier(context, "tvMessage", "id"));
				LinearLayout llTitle = messageDialog.FindViewById<LinearLayout>(ResourcesUtils.GetIdentifier(context, "llTitle", "id"));
				ImageView ivIcon = messageDialog.FindViewById<ImageView>(ResourcesUtils.GetIdentifier(context, "ivIcon", "id"));
				btnCancel.SetBackgroundTint("focusedColor");
				tvTitle.Text = title;
				tvMessage.Text = message;
				// Every type except QUESTION hides cancel and relabels OK; OTHER keeps the
				// layout's own header color and icon.
				switch (messagType)
				{
					case MessageType.SUCCESS:
						btnCancel.Visibility = ViewStates.Gone;
						btnOk.Text = "Хаах";
						llTitle.SetBackgroundColor(ControlUtils.GetColor(context, "successColor"));
						ivIcon.SetImageResource(ResourcesUtils.GetIdentifier(context, "toast_succeed", "drawable"));
						break;
					case MessageType.WARNING:
						btnCancel.Visibility = ViewStates.Gone;
						btnOk.Text = "Хаах";
						llTitle.SetBackgroundColor(ControlUtils.GetColor(context, "warningColor"));
						ivIcon.SetImageResource(ResourcesUtils.GetIdentifier(context, "toast_warning", "drawable"));
						break;
					case MessageType.ALERT:
						btnCancel.Visibility = ViewStates.Gone;
						btnOk.Text = "Хаах";
						llTitle.SetBackgroundColor(ControlUtils.GetColor(context, "errorColor"));
						ivIcon.SetImageResource(ResourcesUtils.GetIdentifier(context, "toast_alert", "drawable"));
						break;
					case MessageType.QUESTION:
						// Example: ShowQuestion called without headerColor gets an errorColor
						// header.
						llTitle.SetBackgroundColor(headerColor != null ? headerColor.Value : ControlUtils.GetColor(context, "errorColor"));
						ivIcon.SetImageResource(ResourcesUtils.GetIdentifier(context, "toast_question", "drawable"));
						break;
					case MessageType.OTHER:
						btnCancel.Visibility = ViewStates.Gone;
						btnOk.Text = "Хаах";
						break;
				}
				btnCancel.Click += delegate (object s, EventArgs e)
				{
					// Points messageDialog back at this dialog so that CloseMessage dismisses it
					// and not a newer one; cancelFunc runs after dismissal.
					messageDialog = dialog;
					UserInterfaceUtils.CloseMessage(cancelFunc);
				};
				btnOk.Click += delegate (object s, EventArgs e)
				{
					try
					{
						// func runs before the close; if it throws, this dialog stays open and
						// ShowError opens an alert dialog over it, replacing messageDialog.
						if (func != null) { func(); }
						messageDialog = dialog;
						UserInterfaceUtils.CloseMessage(null);
					}
					catch (Exception exc)
					{
						UserInterfaceUtils.ShowError(context, exc);
					}
				};
				messageDialog.Show();
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Цонх хаана "Ок" да дэлгэц харагдах
		/// </summary>
		/// <param name="action">Успешнэе дуусахад хийгдэх үйлдэл</param>
		static void CloseMessage(Action action)
		{
			try
			{
				// Dismisses first, then runs action; an exception from action is caught here as
				// well.
				if (messageDialog != null)
					messageDialog.Dismiss();
				if (action != null)
					action();
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Цонх хаана "Ок" да дэлгэц харагдах
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		static void CloseMessage(object sender, EventArgs e)
		{
			try
			{
				if (messageDialog != null)
					messageDialog.Dismiss();
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Toast мэдэгдэл харуулна
		/// </summary>
		/// <param name="messagType">Message typ.</param>
		/// <param name="message">Message.</param>
		static void ShowToast(Context context, MessageType messagType, string message, Action func = null)
		{
			try
			{
				CloseLoading();
				// Appending string.Empty turns a null message into "" so StartsWith cannot throw;
				// for example "\rNo connection" gets the warning icon and background.
				if (messagType == MessageType.ALERT && (message + string.Empty).StartsWith("\r"))
				{
					messagType = MessageType.WARNING;
				}

				// The context must be an Activity; any other context throws on this cast and the
				// catch leaves nothing shown.
				View layout = ((Activity)context).LayoutInflater.Inflate(ResourcesUtils.GetIdentifier(context, "MessageToast", "layout"), null);
				LinearLayout toastContainer = layout.FindViewById<LinearLayout>(ResourcesUtils.GetIdentifier(context, "ll_toast", "id"));
				ImageView catImage = layout.FindViewById<ImageView>(ResourcesUtils.GetIdentifier(context, "iv_toast_icon", "id"));
				TextView toastText = layout.FindViewById<TextView>(ResourcesUtils.GetIdentifier(context, "tv_toast_text", "id"));
				switch (messagType)
				{
					case MessageType.SUCCESS:
						catImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "toast_succeed", "drawable"));
						toastContainer.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_toast_succeed", "drawable"));
						break;
					case MessageType.WARNING:
						catImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "toast_warning", "drawable"));
						toastContainer.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_toast_warning", "drawable"));
						break;
					case MessageType.QUESTION:
						catImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "toast_question", "drawable"));
						toastContainer.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_toast_question", "drawable"));
						break;
					case MessageType.ALERT:
						catImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "toast_alert", "drawable"));
						toastContainer.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_toast_error", "drawable"));
						break;
					// OTHER lands here and gets question styling.
					default:
						catImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "toast_question", "drawable"));
						toastContainer.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_toast_question", "drawable"));
						break;
				}
				Toast mainToast = new Toast(context);
				mainToast.Duration = ToastLength.Long;
				// Places the toast at the top of the screen, 50 pixels down.
				mainToast.SetGravity(GravityFlags.Top, 0, 50);

				mainToast.View = layout;
				toastText.Text = message;
				mainToast.Show();
			}
			catch (Exception) { }
		}
		public static bool ShowLoading(this Context context)
		{
			bool isSuccess;

			try
			{
				// A new dialog is built only when none exists or the old one is not showing, so
				// repeated calls keep a single visible dialog and still return true.
				if (loadingDialog == null || !loadingDialog.IsShowing)
				{
					// Dismisses a previous, no longer showing instance before its reference is
					// replaced.
					CloseLoading();
					loadingDialog = new Dialog(context);
					loadingDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
					loadingDialog.SetContentView(ResourcesUtils.GetIdentifier(context, "LoadingDialog", "layout"));
					// Not cancelable, so only CloseLoading can remove it.
					loadingDialog.SetCancelable(false);
					loadingDialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Color.Transparent));

					ImageView progressImage = loadingDialog.FindViewById<ImageView>(ResourcesUtils.GetIdentifier(context, "iv_load", "id"));
					progressImage.SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "control_progress_animation", "drawable"));
					// The drawable must be an animation list; any other drawable makes this cast
					// throw, which returns false.
					var frameAnimation = (Android.Graphics.Drawables.AnimationDrawable)progressImage.Background;
					frameAnimation.Start();

					// The dialog is shown only for an Activity, posted to its UI thread; with any
					// other context the method still returns true but nothing appears.
					Activity activity = context as Activity;
					if (activity != null)
					{
						activity.RunOnUiThread(() =>
						{
							loadingDialog.Show();
						});
					}
				}
				isSuccess = true;
			}
			catch
			{
				// On failure, reports false and dismisses whatever was partly set up.
				isSuccess = false;
				CloseLoading();
			}

			return isSuccess;

		}
		/// <summary>
		/// Цонх хаана "Ок" да дэлгэц харагдах
		/// </summary>
		public static void CloseLoading()
		{
			try
			{
				try
				{
					// Kept in its own try so that a failure here does not skip dismissing the
					// loading dialog.
					FreeMemory();
				}
				catch (Exception)
				{
				}
				if (loadingDialog != null)
					loadingDialog.Dismiss();
			}
			catch (Exception)
			{
			}
		}
		public static void FreeMemory()
		{
		}
	}
}
