// Stands in for the Xamarin.Android Support libraries (Android.Support.V4 / V7 / Design): AppCompatActivity with its
// action bar, Support fragments hosted through a FragmentManager, ContextCompat and friends, RecyclerView, CardView,
// SwipeRefreshLayout and FloatingActionButton; and for their AndroidX / Material successors (AndroidX.*,
// Google.Android.Material.*), the same views under their new names.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>A piece of a screen with its own view and lifecycle, following its activity's.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        public bool IsAdded => Activity != null;
        public bool IsResumed => State == 3;
        public bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;
        public bool IsHidden { get; internal set; }
        public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.Instance;
        public FragmentManager FragmentManager => Activity?.SupportFragmentManager;
        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);
        public string GetString(int resId) => Resources.GetString(resId);
        internal int State;
        internal ViewGroup Container;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        /// <summary>Moves the fragment up to the given state (1 created, 2 started, 3 resumed) or down (4 paused, 5 stopped, 6 destroyed).</summary>
        internal void MoveTo(int target)
        {
            if (target <= 3)
            {
                if (State == 0)
                {
                    OnAttach(Activity);
                    OnCreate(Arguments);
                    View = OnCreateView(new LayoutInflater(Activity), Container, null);
                    if (View != null)
                    {
                        if (View.Parent is ViewGroup p) p.RemoveView(View);
                        Container?.AddView(View);
                        OnViewCreated(View, null);
                    }
                    OnActivityCreated(null);
                    State = 1;
                }
                if (target >= 2 && (State == 1 || State == 5)) { OnStart(); State = 2; }
                if (target >= 3 && (State == 2 || State == 4)) { OnResume(); State = 3; }
                return;
            }
            if (State == 3) { OnPause(); State = 4; }
            if (target >= 5 && State == 4) { OnStop(); State = 5; }
            if (target >= 6 && State != 6 && State != 0)
            {
                if (State == 2) OnStop();
                OnDestroyView();
                if (View != null) Container?.RemoveView(View);
                OnDestroy();
                OnDetach();
                State = 6;
            }
        }
    }

    /// <summary>An activity hosting Support fragments.</summary>
    public partial class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }
        public FragmentManager SupportFragmentManager { get; }
        internal override void DispatchFragments(int state)
        {
            foreach (var f in SupportFragmentManager.Fragments.ToList()) f.MoveTo(state == 1 ? 1 : state);
        }
        internal override void CreateFragmentMenus(IMenu menu)
        {
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden)) f.OnCreateOptionsMenu(menu, MenuInflater);
        }
        internal override bool FragmentItemSelected(IMenuItem item) =>
            SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden).Any(f => f.OnOptionsItemSelected(item));
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        internal readonly List<Fragment> Added = new List<Fragment>();
        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }
        public IList<Fragment> Fragments => Added.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => Added.LastOrDefault(f => ResourceTable.SameId(f.Id, id));
        public Fragment FindFragmentByTag(string tag) => Added.LastOrDefault(f => f.Tag == tag);
        /// <summary>
        /// Returns true without running anything, unlike Android, which runs the pending
        /// transactions at once and returns whether there were any. Here, committed changes still
        /// wait for the posted UI-thread callback.
        /// </summary>
        public bool ExecutePendingTransactions() => true;

        internal void Add(int containerId, Fragment f, string tag)
        {
            f.Activity = activity;
            f.Id = containerId;
            f.Tag = tag;
            f.Container = containerId == 0 ? null : activity.FindViewById<ViewGroup>(containerId);
            f.State = 0;
            Added.Add(f);
            int target = activity.State >= 4 ? activity.State - 2 : activity.State;
            f.MoveTo(Math.Max(1, Math.Min(3, target)));
            if (f.HasOptionsMenu && activity.State == 3) ActivityThread.CreateOptionsMenu(activity);
        }
        internal void Remove(Fragment f)
        {
            if (!Added.Remove(f)) return;
            f.MoveTo(6);
            f.Activity = null;
        }
    }

    /// <summary>A set of fragment changes, carried out on the UI thread after Commit.</summary>
    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { ops.Add(() => manager.Add(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() =>
            {
                foreach (var f in manager.Added.Where(f => ResourceTable.SameId(f.Id, containerViewId)).ToList()) manager.Remove(f);
                manager.Add(containerViewId, fragment, tag);
            });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { ops.Add(() => manager.Remove(fragment)); return this; }
        public FragmentTransaction Hide(Fragment fragment) { ops.Add(() => { fragment.IsHidden = true; if (fragment.View != null) fragment.View.Visibility = ViewStates.Gone; fragment.OnHiddenChanged(true); }); return this; }
        public FragmentTransaction Show(Fragment fragment) { ops.Add(() => { fragment.IsHidden = false; if (fragment.View != null) fragment.View.Visibility = ViewStates.Visible; fragment.OnHiddenChanged(false); }); return this; }
        /// <summary>
        /// The name is ignored and nothing is recorded in this stub, unlike Android, where Back
        /// then undoes the transaction.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public int Commit() { var run = ops.ToList(); MainThread.Post(() => run.ForEach(op => op())); return 0; }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() { if (MainThread.IsCurrent) ops.ForEach(op => op()); else MainThread.Invoke(() => ops.ForEach(op => op())); }
    }

    public static partial class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        /// <summary>
        /// Always false in this stub, unlike Android, which returns true after the user has denied
        /// the permission without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }
}

namespace Android.Support.V4.Content
{
    public static partial class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public partial class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the URI from the authority and file name only, unlike the Support library, which
        /// maps the path through the provider's configured roots and throws for a file outside
        /// them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + file.Name);
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable.SetTint(tint);
    }
}

namespace Android.Support.V4.View
{
    public static partial class ViewCompat
    {
        public static void SetBackgroundTintList(Android.Views.View view, Android.Content.Res.ColorStateList tint) => view.BackgroundTintList = tint;
    }
}

namespace Android.Support.V4.Text
{
    public static partial class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0, FromHtmlModeCompact = 63;
        /// <summary>
        /// The flags argument is ignored in this stub, unlike the Support library, which passes it
        /// on to control how block elements are separated.
        /// </summary>
        public static Android.Text.ISpanned FromHtml(string source, int flags) => Android.Text.Html.FromHtml(source);
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>A pull-to-refresh container: a pull raises Refresh and sets Refreshing.</summary>
    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetColorSchemeColors(params int[] colors) { }
        /// <summary>The user's pull.</summary>
        public void Pull() { if (!Enabled) return; Refreshing = true; Refresh?.Invoke(this, EventArgs.Empty); }
    }
}

namespace Android.Support.V7.App
{
    /// <summary>The action bar: title, home-as-up and visibility are kept.</summary>
    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool IsShowing { get; private set; } = true;
        public bool DisplayHomeAsUp { get; private set; }
        public float Elevation { get; set; }
        public void SetDisplayHomeAsUpEnabled(bool show) => DisplayHomeAsUp = show;
        public void SetHomeButtonEnabled(bool enabled) { }
        public void SetDisplayShowHomeEnabled(bool show) { }
        public void SetDisplayShowTitleEnabled(bool show) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetBackgroundDrawable(Drawable d) { }
        public void Hide() => IsShowing = false;
        public void Show() => IsShowing = true;
    }

    public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public AppCompatActivity() { }
        public ActionBar SupportActionBar { get; private set; } = new ActionBar();
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { SupportActionBar = new ActionBar { Title = toolbar?.Title }; }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Title { get; set; }
    }

    public static partial class TooltipCompat
    {
        public static void SetTooltipText(View view, string tooltipText) => view.TooltipText = tooltipText;
    }

    public partial class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Color CardBackgroundColor { get; private set; }
        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = color;
        public void SetCardBackgroundColor(int color) => CardBackgroundColor = color;
        public float Radius { get; set; }
        public float CardElevation { get; set; }
    }

    /// <summary>A recycler view: lays its rows out through its adapter's OnCreateViewHolder/OnBindViewHolder on the UI thread.</summary>
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        Adapter adapter;
        bool pending;
        public Adapter GetAdapter() => adapter;
        public LayoutManager GetLayoutManager() => layoutManager;
        LayoutManager layoutManager;
        public void SetLayoutManager(LayoutManager layout) => layoutManager = layout;
        public void SetAdapter(Adapter a)
        {
            if (adapter != null) adapter.Owners.Remove(this);
            adapter = a;
            if (a != null) a.Owners.Add(this);
            RemoveAllViews();
            RequestRows();
        }
        internal readonly List<ViewHolder> Holders = new List<ViewHolder>();
        public void RequestRows()
        {
            if (pending) return;
            pending = true;
            MainThread.Post(LayoutRows);
        }
        /// <summary>Creates and binds a holder per position (reusing the old ones).</summary>
        public void LayoutRows()
        {
            pending = false;
            RemoveAllViews();
            int count = adapter?.ItemCount ?? 0;
            for (int i = 0; i < count; i++)
            {
                if (i >= Holders.Count) Holders.Add(adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i)));
                var h = Holders[i];
                h.Position = i;
                adapter.OnBindViewHolder(h, i);
                if (h.ItemView.Parent is ViewGroup p) p.RemoveView(h.ItemView);
                AddView(h.ItemView);
            }
            Holders.RemoveRange(count, Holders.Count - count);
        }
        /// <summary>
        /// Does nothing in this stub, unlike RecyclerView, which scrolls the list so that the given
        /// position is shown.
        /// </summary>
        public void ScrollToPosition(int position) { }
        public void SmoothScrollToPosition(int position) { }

        public abstract partial class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Owners = new List<RecyclerView>();
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            public void NotifyDataSetChanged() { foreach (var o in Owners) o.RequestRows(); }
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();
            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            internal int Position = -1;
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
        }

        public abstract partial class LayoutManager : Java.Lang.Object { }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// reverseLayout is ignored in this stub, unlike the Support library, which lays the items
        /// out from the end when it is true.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; set; } = Vertical;
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }
}

namespace Android.Support.Design.Widget
{
    public partial class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void Hide() => Visibility = ViewStates.Gone;
        public void Show() => Visibility = ViewStates.Visible;
    }

    public partial class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public partial class CardView : Android.Support.V7.Widget.CardView
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : Android.Support.V4.Widget.SwipeRefreshLayout
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.Core.Content
{
    public static partial class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static global::Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
        public static void SetTint(global::Android.Graphics.Drawables.Drawable drawable, int tint) => drawable.SetTint(tint);
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public partial class FloatingActionButton : global::Android.Support.Design.Widget.FloatingActionButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.TextField
{
    public partial class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

// Namespaces the apps import and use nothing from.
namespace AndroidX.Core.App { partial class AppNamespace { } }
namespace AndroidX.Core.View { partial class ViewNamespace { } }
namespace AndroidX.Fragment.App { partial class AppNamespace { } }
