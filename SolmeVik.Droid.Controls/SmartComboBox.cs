/*
 * A Syncfusion combo box that gives every instance one fixed look from both constructors. That
 * look is a background drawable looked up by name, 14-point black text, a dropdown image button,
 * 40-unit dropdown rows, no border or clear button, suggest-append typing with suggestions below,
 * and a watermark.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Droid.Utils;
using Syncfusion.Android.ComboBox;
using Color = Android.Graphics.Color;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    ///     Class SmartComboBox
    /// </summary>
    public class SmartComboBox : SfComboBox
    {
        #region Fields

        /// <summary>
        /// Backing store for FontSize; the property only stores and returns it and does not touch
        /// TextSize.
        /// </summary>
        private double _fontSize;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SmartComboBox" /> class.
        /// </summary>
        /// <param name="context">Context</param>
        public SmartComboBox(Context context) : base(context) => Initialize(context);

        /// <summary>
        ///     Initializes a new instance of the <see cref="SmartComboBox" /> class.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="attrs">Attributes</param>
        public SmartComboBox(Context context, IAttributeSet attrs) : base(context, attrs) => Initialize(context);

        #endregion

        #region Properties

        /// <summary>
        ///     Текстэн хэмжээ
        /// </summary>
        public double FontSize
        {
            get => _fontSize;
            set => _fontSize = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs after the base control is constructed, so these values are each instance's
        /// defaults; every one is a settable property callers can change later.
        /// </summary>
        private void Initialize(Context context)
        {
            SetForegroundGravity(GravityFlags.CenterVertical | GravityFlags.Left);
            // The drawable id is resolved by name at run time through ResourcesUtils, so this
            // depends on a drawable with that name in the app package.
            SetBackgroundResource(ResourcesUtils.GetIdentifier(context, "back_combobox", "drawable"));
            TextSize = 14;
            TextColor = Color.Black;
            DropDownButtonSettings = new DropDownButtonSettings { Image = "dropdown.png" };
            DropDownTextSize = 14;
            DropDownItemHeight = 40;
            // Dropdown text color comes from a named color resource through Context, while the
            // field text uses the fixed Color.Black.
            DropDownTextColor = ControlUtils.GetColor(Context, "black");
            DropDownBorderColor = Color.Transparent;
            SelectedDropDownItemColor = ControlUtils.FocusedColor;
            ShowBorder = false;
            ShowClearButton = false;
            // SuggestAppend both lists matching items and completes the typed text inline.
            ComboBoxMode = ComboBoxMode.SuggestAppend;
            SuggestionBoxPlacement = SuggestionBoxPlacement.Bottom;

            Watermark = "Сонгох";
        }

        #endregion
    }
}
