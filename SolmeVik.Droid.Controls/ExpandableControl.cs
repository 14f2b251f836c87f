/*
 * Builds a collapsible vertical panel. It has a tappable title row (pin icon, fixed label, arrow)
 * above a content area that starts hidden. Tapping the title shows or hides the content and swaps
 * the arrow and title background. Tapping the pin flips a flag that is saved in the app's private
 * SharedPreferences under "IsPin" and read back in the constructor, so the pin icon keeps its
 * state across restarts.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Droid.Utils;
using System;

namespace SolmeVik.Droid.Controls
{
    public class ExpandableControl : LinearLayout
    {
        Context context;
        public LinearLayout llContent;
        public LinearLayout llTitle;
        private ImageView imgPin;
        private ImageView imgArrow;

        public bool isPinned;
        int px;

        /// <summary>
        /// Only the (Context, IAttributeSet) constructor exists, so callers must supply attributes
        /// or inflate the control from XML; the whole child tree is built here in code.
        /// </summary>
        public ExpandableControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Padding in raw pixels on the 80x80 icons: 80 - 2*18 leaves a 44-pixel square for
            // each drawable.
            px = 18;
            this.context = context;

            Orientation = Orientation.Vertical;
            this.SetBackgroundColor(ControlUtils.FocusedColor);

            llTitle = new LinearLayout(context);
            // Heights and icon sizes here are plain pixel counts, not density-scaled units.
            llTitle.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 80);
            llTitle.Click += LlTitle_Click;

            imgPin = new ImageView(context);
            imgPin.LayoutParameters = new LinearLayout.LayoutParams(80, 80);
            imgPin.SetPadding(px, px, px, px);
            llTitle.AddView(imgPin);

            TextView label = new TextView(context);
            label.Text = "Шүүлт";
            // Weight 1 lets the label take whatever width remains between the two 80-pixel icons.
            label.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 80, 1);
            label.Gravity = GravityFlags.CenterVertical;
            llTitle.AddView(label);

            imgArrow = new ImageView(context);
            imgArrow.SetImageResource(ResourcesUtils.GetIdentifier(context, "ic_down", "drawable"));
            imgArrow.LayoutParameters = new LinearLayout.LayoutParams(80, 80);
            imgArrow.SetPadding(px, px, px, px);
            llTitle.AddView(imgArrow);

            this.AddView(llTitle);

            llContent = new LinearLayout(context);
            llContent.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            // Content starts Gone, so the panel opens collapsed, which matches the ic_down arrow
            // and the FocusedColor background that LlTitle_Click restores on collapse.
            llContent.Visibility = ViewStates.Gone;
            llContent.SetBackgroundColor(Color.WhiteSmoke);
            this.AddView(llContent);

            imgPin.Click += ImgPin_Click;

            // Same preferences file as SaveSettingValue, named after the package; a missing
            // "IsPin" key reads as false, so a first run shows ic_pin.
            var prefs = this.context.GetSharedPreferences(this.context.PackageName, FileCreationMode.Private);

            isPinned = prefs.GetBoolean("IsPin", false);

            imgPin.SetImageResource(ResourcesUtils.GetIdentifier(base.Context, isPinned ? "ic_pinned" : "ic_pin", "drawable"));
        }

        private void ImgPin_Click(object sender, EventArgs e)
        {
            if (isPinned == true)
                isPinned = false;
            else
                isPinned = true;

            // Save before updating the icon; within this class the flag only changes the pin icon
            // and the stored value, not whether the content is shown.
            SaveSettingValue("IsPin", isPinned);

            imgPin.SetImageResource(ResourcesUtils.GetIdentifier(base.Context, isPinned ? "ic_pinned" : "ic_pin", "drawable"));
        }

        void SaveSettingValue(string pKey, bool pValue)
        {
            var savedSettings = context.GetSharedPreferences(context.PackageName, FileCreationMode.Private);

            var editablePrefs = savedSettings.Edit();

            editablePrefs.PutBoolean(pKey, pValue);
            // Commit writes synchronously on the calling thread, so the value is stored before the
            // icon changes.
            editablePrefs.Commit();
        }

        /// <summary> Шүүлт нээв хаалт</summary>
        private void LlTitle_Click(object sender, EventArgs e)
        {
            // Toggles between Gone and Visible; any other state, such as Invisible set through the
            // public llContent, counts as not Gone and switches to Gone.
            llContent.Visibility = llContent.Visibility == ViewStates.Gone ? ViewStates.Visible : ViewStates.Gone;

            imgArrow.SetImageResource(ResourcesUtils.GetIdentifier(base.Context, llContent.Visibility == ViewStates.Gone ? "ic_down" : "ic_up", "drawable"));
            // White title while open, FocusedColor while closed, so a collapsed title blends into
            // the control's own background.
            llTitle.SetBackgroundColor(llContent.Visibility == ViewStates.Gone ? ControlUtils.FocusedColor : Color.White);
        }

        public void SetContentLayout(LinearLayout linearLayout)
        {
            // Appends rather than replaces: each call adds another child, and llContent keeps
            // LinearLayout's default horizontal orientation, so repeated calls place layouts side
            // by side.
            llContent.AddView(linearLayout);
        }
    }
}
