/*
 * Static helpers that start activities and dialogs and open files in an external viewer, plus
 * app-wide state that callers set. Activity types come either directly or from an assembly and
 * type name resolved through ReflectionUtils, and every StartActivity overload funnels into
 * GetIntent, which copies parameters into intent extras. Dialogs are built by reflection with the
 * context as first constructor argument. PreviewFile writes the data into the app's external files
 * directory, then hands a FileProvider content URI to a quick-view intent.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Java.IO;
using Android.Net;
using Android.Provider;
using System.Net;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Utils;
using System.Linq;
using Android.Content.Res;
using Android.Support.V4.Content;

namespace SolmeVik.Droid.Core
{
    public static class ActivityUtils
    {
        public static List<string> ManifestPermissions = new List<string>() {
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.ReadExternalStorage
        };

        public static Context AppContext
        {
            get
            {
                return Application.Context;
            }
        }

        /// <summary>
        /// Hooks assigned elsewhere; they stay null until set.
        /// </summary>
        public static Action<string> ShowFragment { get; set; }
        public static Action<Android.Views.IMenuItem> LoadFragment { get; set; }
        public static Activity MainActivity { get; set; }
        #region -- Public Methods --

        public static void ShowMenuActivity(Android.App.Activity activity, SolmeVik.FENVOTRO.Entity.Menu menu)
        {
            // LinkSource is expected as "assembly;type"; with fewer than two parts the indexing
            // throws.
            string[] assembly = menu.LinkSource.Split(';');
            System.Type type = SolmeVik.FENVOTRO.Utils.ReflectionUtils.GetType(assembly[0], assembly[1]);
            var intent = new Android.Content.Intent(activity, type);
            // A copy is serialized so the images and MenuItem can be cleared without changing the
            // caller's menu; the target reads it as a JSON string extra named "Menu".
            SolmeVik.FENVOTRO.Entity.Menu item = new SolmeVik.FENVOTRO.Entity.Menu();
            ReflectionUtils.CopyPropertyValues(menu, item);
            item.MenuImage = null;
            item.RightImage = null;
            item.MenuItem = null;
            intent.PutExtra("Menu", JsonConvert.SerializeObject(item));
            activity.StartActivity(intent);
        }

        public static void StartActivity<T>(this Android.Content.Context context, Dictionary<string, object> paramaters = null)
        {
            StartActivity(typeof(T), context, paramaters);
        }
        //
        // Summary:
        //     Runs an activity with certain parameters
        //
        // Parameters:
        //   context:
        //     Class that is initiating the activity
        //
        //   paramaters:
        //     Parameters for the activity
        public static void StartActivity(Type type, Android.Content.Context context, Dictionary<string, object> paramaters = null)
        {
            context.StartActivity(GetIntent(type, context, paramaters));
        }
        public static void StartActivity(string assemblyName, string objectName, Android.Content.Context context, Dictionary<string, object> paramaters = null)
        {
            System.Type type = SolmeVik.FENVOTRO.Utils.ReflectionUtils.GetType(assemblyName, objectName);

            context.StartActivity(GetIntent(type, context, paramaters));
        }

        /// <summary>
        /// Null values are skipped; List&lt;object&gt; values go through PutList and all other
        /// values through PutObject, keyed by the dictionary key.
        /// </summary>
        static Intent GetIntent(System.Type type, Android.Content.Context context, Dictionary<string, object> paramaters = null)
        {
            Intent intent = new Android.Content.Intent(context, type);

            if (paramaters != null)
                foreach (var item in paramaters)
                {
                    if (item.Value == null)
                        continue;
                    else if (item.Value is List<object>)
                        intent.PutList(item.Key, item.Value as List<object>);
                    else
                        intent.PutObject(item.Key, item.Value);
                }

            return intent;
        }

        /// <summary>
        /// The context is inserted before the given arguments, so the type needs a matching
        /// constructor; e.g. ShowDialog(typeof(ImageViewDialog), ctx) runs new ImageViewDialog(ctx)
        /// and then calls Show by name.
        /// </summary>
        public static void ShowDialog(Type type, Android.Content.Context context, object[] parameters = null)
        {
            List<object> paramList;
            if (parameters != null)
            {
                paramList = parameters.ToList();
            }
            else
            {
                parameters = new object[] { };
                paramList = parameters.ToList();
            }

            paramList.Insert(0, context);
            var instance = ReflectionUtils.CreateInstance(type, paramList.ToArray());
            ReflectionUtils.InvokeMethod(instance, "Show", null);
        }

        /// <summary>
        /// Downloads the whole response synchronously on the calling thread before writing it.
        /// </summary>
        public static void PreviewFile(Android.Content.Context context, string fileUrl, string fileName)
        {
            WebRequest request = WebRequest.Create(fileUrl);
            using (var bytes = request.GetResponse().GetResponseStream())
                PreviewFile(context, fileName, bytes);
        }

        public static void PreviewFile(Android.Content.Context context, byte[] fileData, string fileName)
        {
            using (var bytes = new System.IO.MemoryStream(fileData))
                PreviewFile(context, fileName, bytes, true);
        }

        /// <summary>
        /// isReset rewinds the source, which the MemoryStream overload needs; the network stream is
        /// passed without it.
        /// </summary>
        private static void PreviewFile(Android.Content.Context context, string fileName, System.IO.Stream bytes, bool isReset = false)
        {
            var dir = context.GetExternalFilesDir(null);
            // The base directory is normalized with one trailing separator, so the prefix check
            // below cannot match a sibling folder such as "files2".
            var baseDir = System.IO.Path.GetFullPath(dir.AbsolutePath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            var path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, fileName ?? string.Empty));
            // Rejects names that resolve outside the directory or to it; e.g. base "/x/files/"
            // with "../a.pdf" gives "/x/a.pdf" and throws.
            if (!path.StartsWith(baseDir, StringComparison.Ordinal) || path.Length == baseDir.Length)
                throw new ArgumentException("Invalid file name.", nameof(fileName));
            // FileMode.Create overwrites an existing file with the same name.
            var stream = System.IO.File.Open(path, System.IO.FileMode.Create);

            if (isReset)
                bytes.Position = 0;

            bytes.CopyTo(stream);
            stream.Flush();
            stream.Close();
            bytes.Flush();
            bytes.Close();

            Java.IO.File mFile = new Java.IO.File(path);
            // The package name is used as the FileProvider authority, so a provider with that
            // authority must be declared for this to succeed.
            Android.Net.Uri photoURI = FileProvider.GetUriForFile(context, context.PackageName, mFile);
            var contentResolver = context.ContentResolver;
            var mimeType = contentResolver.GetType(photoURI);
            Intent i = new Intent(Android.Content.Intent.ActionQuickView);
            // NewTask allows starting from a non-activity context; GrantReadUriPermission lets the
            // viewer read the content URI.
            i.SetFlags(ActivityFlags.NewTask | ActivityFlags.GrantReadUriPermission);
            i.SetDataAndType(photoURI, mimeType);
            context.StartActivity(i);
        }
        #endregion
    }
}
