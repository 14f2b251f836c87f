/*
 * Preconfigures a Syncfusion SfComboBox as an editable suggest box. Both constructors run
 * InitControl, which fixes sizes, colours, highlighting and the display path, so every instance
 * looks and filters the same way.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.Android.ComboBox;

namespace SolmeVik.Droid.Controls
{
    public class SmartEditComboBox : SfComboBox
    {
        private double _fontSize;

        public SmartEditComboBox(Context context) : base(context)
        {
            InitControl(context);
        }
        public SmartEditComboBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitControl(context);
        }

        public double FontSize
        {
            set
            {
                _fontSize = value;
            }
            get
            {
                return _fontSize;
            }
        }

        private void InitControl(Context context)
        {
            // Height 40 is in pixels; the drop-down spans the parent's width.
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 40);
            DropDownWidth = ViewGroup.LayoutParams.MatchParent;

            TextSize = 14;
            TextColor = Color.Black;

            DropDownTextSize = 14;
            DropDownTextColor = ControlUtils.GetColor(context, "black");

            DropDownItemHeight = 40;
            MaximumDropDownHeight = 150;

            // Items are displayed by their Name property, so bound items should expose one.
            DisplayMemberPath = "Name";

            ComboBoxMode = ComboBoxMode.Suggest;
            IsEditableMode = true;
            // Typed text keeps items whose Name contains it anywhere; for example, "an" keeps both
            // "Bank" and "Dana".
            SuggestionMode = SuggestionMode.Contains;

            // Every match of the typed text within an item is bolded in the brand colour, not only
            // the first match.
            TextHighlightMode = OccurrenceMode.MultipleOccurrence;
            HighlightedTextColor = ControlUtils.BrandColor;
            HighlightedTextFontTypeFace = TypefaceStyle.Bold;

            SelectedDropDownItemColor = ControlUtils.FocusedColor;
            DropDownBorderColor = Color.Transparent;

            BorderColor = ControlUtils.BrandColor;
            ShowBorder = false;
        }
    }
}
