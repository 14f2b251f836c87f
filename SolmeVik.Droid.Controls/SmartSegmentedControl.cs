/*
 * A Syncfusion segmented control that applies a fixed text-only style in Initialize and builds its
 * segments through AddSegmentItem. The style is a transparent back and border, blue text and
 * segment borders, a blue bottom selection indicator, white selected text and rounded corners.
 * Each AddSegmentItem call appends to a private collection, sets the visible count to the new
 * total and reassigns that collection as ItemsSource.
 */
using System.Collections.ObjectModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.Buttons;

namespace SolmeVik.Droid.Controls
{
    /// <inheritdoc />
    /// <summary>
    ///     Class SmartSegmentedControl
    /// </summary>
    public class SmartSegmentedControl : SfSegmentedControl
    {
        #region Fields

        /// <summary>
        /// Kept so Initialize can resolve named colors; both constructors set it before calling
        /// Initialize.
        /// </summary>
        private Context _mContext;

        /// <summary>
        /// Owned by this control and only grown by AddSegmentItem.
        /// </summary>
        private ObservableCollection<SfSegmentItem> _segmentItem = new ObservableCollection<SfSegmentItem>();

        #endregion

        #region Constructors

        /// <inheritdoc />
        public SmartSegmentedControl(Context context) : base(context)
        {
            _mContext = context;

            Initialize();
        }

        /// <inheritdoc />
        public SmartSegmentedControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _mContext = context;

            Initialize();
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            DisplayMode = SegmentDisplayMode.Text;
            BackColor = Color.Transparent;
            BorderColor = Color.Transparent;
            // Set before any item exists, so the first segment added becomes the selected one.
            SelectedIndex = 0;
            FontColor = ControlUtils.GetColor(_mContext, "blue");
            DisabledTextColor = ControlUtils.GetColor(_mContext, "grey");
            SegmentCornerRadius = 15;
            SegmentPadding = 5;

            SelectionIndicatorSettings selectionIndicatorSettings = new SelectionIndicatorSettings();
            selectionIndicatorSettings.Color = ControlUtils.GetColor(_mContext, "blue");
            selectionIndicatorSettings.CornerRadius = 15;
            selectionIndicatorSettings.StrokeThickness = 10;
            // The indicator is configured as a separate object and then assigned as a whole.
            selectionIndicatorSettings.Position = SelectionIndicatorPosition.Bottom;
            
            SelectionIndicatorSettings = selectionIndicatorSettings;

            SegmentBorderThickness = 1;
            SegmentBorderColor = ControlUtils.GetColor(_mContext, "blue");
            SelectionTextColor = Color.White;
        }

        /// <summary>
        /// Add SegmentItem
        /// </summary>
        public void AddSegmentItem(string text, int cnt = 0)
        {
            // A positive count is appended as text from Conversion.ToCurrencyString with argument
            // 2. A count of zero or less still leaves the separating space, giving "Tab " rather
            // than "Tab".
            _segmentItem.Add(new SfSegmentItem { Text = $"{text} {(cnt > 0 ? Conversion.ToCurrencyString(cnt, 2) : string.Empty)}" });

            // The visible count always equals the item count, so every added segment is shown at
            // once.
            VisibleSegmentsCount = _segmentItem.Count;
            // The same collection instance is reassigned on every call.
            ItemsSource = _segmentItem;
        }
        
        #endregion
    }
}
