// The device's input, one command a line: each runs on the UI thread, then the driver waits for idle and prints the screen.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace AndroidHost
{
    public sealed partial class Device
    {
        public const string Commands =
            "tap <target>            click a view (target: id, id/row, id/row/childId; a row or its child in a list)\n" +
            "press <target>          long-press a view (a row of a list: its item long click)\n" +
            "type <target> <text>    enter text (date yyyy-MM-dd, time HH:mm, a seek bar's number)\n" +
            "item <target> <index>   choose an item of a list, grid, spinner or data grid\n" +
            "double <target> <index> double-tap a row of a data grid\n" +
            "check <target>          toggle a check box, switch or radio button (a data grid's switch cell: grid/row/column)\n" +
            "menu <title|id|home>    select an options-menu item\n" +
            "button <text>           click a button by its text (the top dialog first)\n" +
            "back                    the back key\n" +
            "pull <target>           pull to refresh\n" +
            "pick <file>             the document picker's next choice (a file of this computer)\n" +
            "swipe <target> <row> [button]   swipe a row: a data grid shows its swipe buttons, a swipe list presses its menu's button\n" +
            "start <Assembly;Class> [key=value ...]   start an activity with string extras\n" +
            "shortcut [id]                            list the app's shortcuts, or start one as the launcher does\n" +
            "session <userId> <password>              sign in at the server as Login does (no licence check), then open the main screen\n" +
            "gps <latitude> <longitude>               the device's position (gps off: no position)\n" +
            "wifi <bssid> [ssid]                      the Wi-Fi access point the device is on\n" +
            "scan <text>                              the code the camera reads at the next scan\n" +
            "photo <file>                             the picture the camera takes next (a file of this computer)\n" +
            "pair <address> <name>   pair the phone with a Bluetooth device (as in the phone's settings)\n" +
            "wait [ms]               wait for idle (longer)\n" +
            "sleep <ms>              let time pass (a user's pause), then wait for idle\n" +
            "screen                  print the screen";

        /// <summary>Performs one command and returns the screen after it (or the error).</summary>
        public string Send(string command)
        {
            var words = command.Trim().Split(' ', 2);
            var verb = words[0];
            var rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (verb)
                {
                    case "screen": break;
                    case "wait": WaitIdle(int.TryParse(rest, out var ms) ? ms : TimeoutMillis * 4); break;
                    case "sleep": System.Threading.Thread.Sleep(int.Parse(rest)); WaitIdle(); break;
                    case "tap": Run(() => Tap(Locate(rest))); break;
                    case "press": Run(() => Press(Locate(rest))); break;
                    case "type":
                        var t = rest.Split(' ', 2);
                        Run(() => Type(Locate(t[0]), t.Length > 1 ? t[1] : ""));
                        break;
                    case "item":
                        var it = rest.Split(' ');
                        Run(() => Item(Locate(it[0]), int.Parse(it[1])));
                        break;
                    case "double":
                        var dt = rest.Split(' ');
                        Run(() => DoubleTap(Locate(dt[0]), int.Parse(dt[1])));
                        break;
                    case "check": Run(() => Check(rest)); break;
                    case "menu": Run(() => Menu(rest)); break;
                    case "button": Run(() => Button(rest)); break;
                    case "back": Run(Back); break;
                    case "pull": Run(() => ((Android.Support.V4.Widget.SwipeRefreshLayout)Locate(rest)).Pull()); break;
                    case "pick": ActivityThread.NextDocument = System.IO.Path.GetFullPath(rest); break;
                    case "swipe":
                        var sw = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Run(() => Swipe(Locate(sw[0]), int.Parse(sw[1]), sw.Length > 2 ? int.Parse(sw[2]) : 0));
                        break;
                    case "start":
                        var s = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        return Start(s[0], s.Skip(1).ToArray());
                    case "shortcut": return rest == "" ? ShortcutList() : StartShortcut(rest);
                    case "session":
                        var u = rest.Split(' ', 2);
                        Session(u[0], u.Length > 1 ? u[1] : "");
                        return "signed in: " + ApplicationController.CurrentUser?.Name + "\n" + Screen();
                    case "gps":
                        var g = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Android.Locations.LocationManager.Current = g.Length < 2 ? null : new Android.Locations.Location("gps")
                        { Latitude = double.Parse(g[0], CultureInfo.InvariantCulture), Longitude = double.Parse(g[1], CultureInfo.InvariantCulture) };
                        break;
                    case "wifi":
                        var w = rest.Split(' ', 2);
                        Android.Net.Wifi.WifiManager.Current = new Android.Net.Wifi.WifiInfo { BSSID = w[0], SSID = w.Length > 1 ? w[1] : "" };
                        break;
                    case "scan": ZXing.Mobile.MobileBarcodeScanner.NextResult = rest; break;
                    case "photo": ActivityThread.NextPhoto = System.IO.Path.GetFullPath(rest); break;
                    case "pair":
                        var p = rest.Split(' ', 2);
                        Android.Bluetooth.BluetoothAdapter.Pair(p[0], p.Length > 1 ? p[1] : p[0]);
                        break;
                    case "help": return Commands;
                    default: return "unknown command: " + verb + "\n" + Commands;
                }
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                return "! " + inner.Message + "\n" + Screen();
            }
            return Screen();
        }

        /// <summary>A tap: the view's click; a view that takes no click passes it to its list row (item click), else it gets a touch.</summary>
        static void Tap(View view)
        {
            if (!view.Enabled) throw new InvalidOperationException(ResourceTable.IdName(view.Id) + " is disabled");
            if (view.PerformClick()) return;
            for (View v = view; v?.Parent is View p; v = p)
                if (p is AdapterView list)
                {
                    int position = list.IndexOfChild(v);
                    if (list.PerformItemClick(v, position, list.GetItemIdAtPosition(position))) return;
                    break;
                }
            var down = new MotionEvent { Action = MotionEventActions.Down, DownTime = Environment.TickCount64, EventTime = Environment.TickCount64 };
            if (!view.DispatchTouchEvent(down))
            {
                // a touch the view leaves goes up to its parents: the first that listens for clicks takes it
                for (View p = view.Parent as View; p != null && p is not AdapterView; p = p.Parent as View)
                    if (p.HasOnClickListeners) { p.PerformClick(); return; }
                return;
            }
            view.DispatchTouchEvent(new MotionEvent { Action = MotionEventActions.Up, DownTime = down.DownTime, EventTime = Environment.TickCount64 });
        }

        /// <summary>A long press: the view's long click, else its list row's item long click.</summary>
        static void Press(View view)
        {
            if (view.PerformLongClick()) return;
            for (View v = view; v?.Parent is View p; v = p)
                if (p is AdapterView list)
                {
                    int position = list.IndexOfChild(v);
                    list.PerformItemLongClick(v, position, list.GetItemIdAtPosition(position));
                    return;
                }
        }

        static void Type(View view, string text)
        {
            switch (view)
            {
                case DatePicker d: d.DateTime = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                case TimePicker tp: var hm = TimeSpan.Parse(text, CultureInfo.InvariantCulture); tp.Hour = hm.Hours; tp.Minute = hm.Minutes; break;
                case SeekBar sb: sb.Seek(int.Parse(text)); break;
                case NumberPicker np: np.Value = int.Parse(text); break;
                case TextView tv: tv.RequestFocus(); tv.Text = text; break;
                default:
                    var p = view.GetType().GetProperty("Text") ?? throw new InvalidOperationException(view + " takes no text");
                    p.SetValue(view, text);
                    break;
            }
        }

        /// <summary>Chooses an item: a list/grid row (item click), a spinner's selection, or a custom view's PerformTap/PerformSelection.</summary>
        static void Item(View view, int index)
        {
            switch (view)
            {
                case Spinner s: s.SetSelection(index); return;
                case AdapterView a:
                    if (index < 0 || index >= a.Count) throw new ArgumentOutOfRangeException(nameof(index), "no item " + index);
                    a.PerformItemClick(a.RowAt(index), index, a.GetItemIdAtPosition(index));
                    return;
            }
            var m = view.GetType().GetMethod("PerformTap", new[] { typeof(int) }) ?? view.GetType().GetMethod("PerformSelection", new[] { typeof(int) })
                    ?? throw new InvalidOperationException(view + " has no items");
            m.Invoke(view, new object[] { index });
        }

        /// <summary>A double tap on a data grid's row (its PerformDoubleTap).</summary>
        static void DoubleTap(View view, int index)
        {
            var m = view.GetType().GetMethod("PerformDoubleTap", new[] { typeof(int) }) ?? throw new InvalidOperationException(view + " takes no double tap");
            m.Invoke(view, new object[] { index });
        }

        /// <summary>Toggles a check box, switch or radio button; grid/row/column taps a data grid's switch cell (its PerformSwitch).</summary>
        void Check(string target)
        {
            var cell = target.Split('/');
            if (cell.Length == 3 && Locate(cell[0]) is View grid && grid.GetType().GetMethod("PerformSwitch") is MethodInfo m)
            {
                m.Invoke(grid, new object[] { int.Parse(cell[1]), cell[2] });
                return;
            }
            var view = Locate(target);
            if (view is not CompoundButton b) throw new InvalidOperationException(view + " is not a check box");
            b.PerformClick();
        }

        void Menu(string name)
        {
            var a = Activity ?? throw new InvalidOperationException("no activity");
            if (a.OptionsMenu == null) ActivityThread.CreateOptionsMenu(a);
            IMenuItem item = name == "home" ? new OptionsMenuItem(0, Android.Resource.Id.Home, 0, "home")
                : ((OptionsMenu)a.OptionsMenu).Items.FirstOrDefault(i => i.IsVisible && (string.Equals(i.Title, name, StringComparison.OrdinalIgnoreCase) || i.ItemId.ToString() == name))
                  ?? throw new ArgumentException("no menu item " + name);
            if (!item.IsEnabled) throw new InvalidOperationException(name + " is disabled");
            ActivityThread.SelectMenuItem(a, item);
        }

        void Button(string text)
        {
            var view = Roots().SelectMany(r => r.Descendants()).Where(v => v.IsShown && v.Enabled)
                           .FirstOrDefault(v => v is TextView t && string.Equals(t.Text.Trim(), text, StringComparison.OrdinalIgnoreCase))
                       ?? throw new ArgumentException("no button " + text);
            Tap(view);
        }

        void Back()
        {
            var dialog = ActivityThread.Dialogs.LastOrDefault();
            if (dialog != null) dialog.OnBackPressed();
            else (Activity ?? throw new InvalidOperationException("no activity")).OnBackPressed();
        }

        /// <summary>
        /// Signs in as AuthenticationLogic.Login does (the same request body; the same logged-in state from the reply),
        /// without starting its licence check; then, on the login screen that is showing, goes on as its login button does
        /// (the local session saved, the app's OnAfterLogin, which opens the main screen).
        /// </summary>
        public void Session(string userId, string password)
        {
            Exception error = null;
            MainThread.Post(async () =>
            {
                try
                {
                    await Login(userId, password);
                    (Activity as BaseLoginActivity)?.AfterSignIn(null);
                }
                catch (Exception e) { error = e; }
            });
            WaitIdle();
            if (error != null) throw new InvalidOperationException("session: " + error.Message, error);
        }

        /// <summary>The signing-in of Session, off the UI thread (for tests of business logic without screens).</summary>
        public static async Task Login(string userId, string password)
        {
            // No connection chosen yet (the login screen's connection profile): the server of SOLMEVIK_SERVER.
            var server = (Environment.GetEnvironmentVariable("SOLMEVIK_SERVER") ?? "127.0.0.1:80").Split(':');
            if (string.IsNullOrEmpty(ProxyConfiguration.DefaultServiceIPAddress))
            {
                ProxyConfiguration.DefaultServiceIPAddress = server[0];
                ProxyConfiguration.SERVICE_HTTP_PORT = server.Length > 1 ? int.Parse(server[1]) : 80;
            }
            ApplicationController.CurrentConnectionInfo ??= new ConnectionInfo { ApplicationServer = server[0], ApplicationPort = server.Length > 1 ? server[1] : "80" };
            ApplicationController.DbConnectionInfo ??= new DbConnectionInfo { Server = server[0], SystemName = ApplicationController.CurrentApplicationConfig?.ProductName };
            ApplicationController.DbConnectionInfo.HardwareId = MobileUtils.GetHardwareId();
            ApplicationController.DbConnectionInfo.PhoneNumber = MobileUtils.GetPhoneNumber();
            ApplicationController.DbConnectionInfo.OSName = MobileUtils.GetOSName();
            var user = new User { Id = userId, Password = password };
            var dataToSend = JsonConvert.SerializeObject(new { DbConnectionInfo = ApplicationController.DbConnectionInfo, CurrentUser = user, PName = MobileUtils.PackageName, MobileVersion = ApplicationController.MobileVersion, NotificToken = ApplicationController.NotificationToken });
            var response = await new ServiceProxy().PostAsync("", "api/Authentication/Login", dataToSend, useGenericAPI: false);
            if (!response.Success) throw new Exception(response.Message);
            var userInfo = JsonConvert.DeserializeObject<UserInfoModel>(response.Content);
            ApplicationController.ServerDate = userInfo.ServerDate;
            ServiceProxy.UserInfoKey = userInfo.UserInfoKey;
            ApplicationController.Token = userInfo.Token;
            ApplicationController.CurrentUser = userInfo.User;
            ApplicationController.Menus = userInfo.Menus;
            ApplicationController.Permissions = userInfo.MenuPermissions;
            ApplicationController.Configurations = userInfo.Configurations;
            ApplicationController.Constants = userInfo.Constants;
            ApplicationController.CodeEditConfig = userInfo.CodeEditConfigs;
            ApplicationController.CodeEditProperties = userInfo.CodeEditProperties;
            ApplicationController.AdditionalModel = userInfo.AdditionalModel;
            ApplicationController.DbConnectionInfo.LoggedUserId = userInfo.User.Id;
            ApplicationController.DbConnectionInfo.LoggedUserPkId = userInfo.User.PkId;
            ApplicationController.Greetings = userInfo.Greetings;
        }
    }
}
