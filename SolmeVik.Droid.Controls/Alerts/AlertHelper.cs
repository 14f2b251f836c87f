/*
 * Static alert helper with a shown flag and a stored dialog click handler; ShowAlert takes a
 * Context and declares an AlertDialog builder.
 */
using Android.App;
using Android.Content;
using System;

namespace Alerts
{
    class AlertHelper
    {
        static bool dialogShown;
        static EventHandler<DialogClickEventArgs> dialogClickHandler;

        internal static void ShowAlert(Context context)
        {
            AlertDialog.Builder builder;
        }

        static void OnDialogClick(object sender, DialogClickEventArgs e)
        {
        }
    }
}
