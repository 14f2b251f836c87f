/*
 * Implements an on-screen numeric keypad that types into whichever registered SmartEditText is
 * currently active. Both constructors build fifteen buttons in three rows. Every key except C goes
 * through Button_Click, which appends, deletes or reformats the active field's text; C empties it.
 * AddEditText registers fields with per-field formatting and dot options, and tapping a registered
 * field makes it active through SetEditText. Set ButtonColor before SpecialColor, because
 * ButtonColor retints every key, including the dot and X keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Utils;
using static Android.Media.MediaPlayer;

namespace SolmeVik.Droid.Controls
{
    public class SmartNumberKeyboard : LinearLayout
    {
        /// <summary>
        /// Kept so that Init can create the child layouts and buttons.
        /// </summary>
        Context context;

        private string _buttonColor = string.Empty;
        private string _specialColor = string.Empty;
        private bool _isFormattedText = false;
        private bool _isNotUseDot = false;
        /// <summary>
        /// Fields registered through AddEditText, each added at most once.
        /// </summary>
        private List<SmartEditText> _editTexts = new List<SmartEditText>();
        /// <summary>
        /// All fifteen keys in creation order; the color and dot setters find keys in it by their
        /// Text.
        /// </summary>
        private List<SmartButton> _lstButton = new List<SmartButton>();
        /// <summary>
        /// Per-field options: Item1 is the formatted-text flag and Item2 hides the dot key. Each
        /// AddEditText call overwrites the entry, duplicates included.
        /// </summary>
        private Dictionary<SmartEditText, Tuple<bool, bool>> _editOptions = new Dictionary<SmartEditText, Tuple<bool, bool>>();
        /// <summary>
        /// The field keys type into; while it is null, every key press does nothing.
        /// </summary>
        SmartEditText editText;

        public SmartEditText EditText
        {
            get
            {
                return editText;
            }

            set
            {
                editText = value;

            }
        }

        public string ButtonColor
        {
            get
            {
                return _buttonColor;
            }
            set
            {
                _buttonColor = value;
                // Retints every key, dot and X included, so a SpecialColor set earlier is
                // overwritten. An empty value falls back to "brandColor".
                _lstButton.ForEach((btn) =>
                {
                    btn.SetBackgroundTint(string.IsNullOrEmpty(_buttonColor) ? "brandColor" : _buttonColor);
                });
            }
        }

        public string SpecialColor
        {
            get
            {
                return _specialColor;
            }
            set
            {
                _specialColor = value;
                // Matches the dot and delete keys by their visible Text, "." and "X".
                _lstButton.Where(t => t.Text == "." || t.Text == "X").ToList().ForEach((btn) =>
                {
                    btn.SetBackgroundTint(string.IsNullOrEmpty(_specialColor) ? "brandColor" : _specialColor);
                });
            }
        }

        public bool IsFormattedText
        {
            get
            {
                return _isFormattedText;
            }
            set
            {
                _isFormattedText = value;
            }
        }

        public bool IsNotUseDot
        {
            get
            {
                return _isNotUseDot;
            }
            set
            {
                _isNotUseDot = value;
                // Invisible rather than Gone, so the dot's slot in the bottom row keeps its width
                // and the other keys do not stretch.
                SmartButton btn = _lstButton.Where(t => t.Text == ".").ToList().FirstOrDefault();
                btn.Visibility = _isNotUseDot ? ViewStates.Invisible : ViewStates.Visible; 
            }
        }

        public SmartNumberKeyboard(Context context) : base(context)
        {
            this.context = context;
            // Buttons exist as soon as construction ends, so the color and dot setters have keys
            // to act on.
            Init();
        }

        public SmartNumberKeyboard(Context context, IAttributeSet attr) : base(context, attr)
        {
            this.context = context;
            Init();
        }

        /// <summary>
        /// Only switches the target field and dot visibility; the field's current text is left as
        /// it is.
        /// </summary>
        public void SetEditText(SmartEditText editText, bool isFormattedText = false, bool isNotUseDot = false)
        {

            EditText = editText;
            IsFormattedText = isFormattedText;
            IsNotUseDot = isNotUseDot;
        }

        public void AddEditText(SmartEditText editText, bool isFormattedText = false, bool isNotUseDot = false)
        {
            // isFirst is false for a field that is already registered. Such a call only updates
            // its stored options and the dot visibility.
            var isFirst = !this._editTexts.Contains(editText);

            if (isFirst)
            {
                // The first field registered becomes active straight away; later ones become
                // active only when tapped.
                if (this._editTexts.Count == 0)
                    SetEditText(editText, isFormattedText);
                this._editTexts.Add(editText);
                // With Focusable off the field cannot take input focus, but a tap still raises
                // Click, which selects it as the keypad target.
                editText.Focusable = false;
                editText.Click += Edit_Click;
            }
            _editOptions[editText] = Tuple.Create(isFormattedText, isNotUseDot);
            // Dot visibility follows the most recent AddEditText call, whichever field is
            // currently active.
            IsNotUseDot = isNotUseDot;
        }

        private void Edit_Click(object sender, System.EventArgs e)
        {
            var edit = sender as SmartEditText;
            Tuple<bool, bool> options;
            // A sender that has no stored options is activated with defaults: unformatted, with
            // the dot shown.
            if (edit != null && _editOptions.TryGetValue(edit, out options))
                SetEditText(edit, options.Item1, options.Item2);
            else
                SetEditText(edit);
        }

        private void Init()
        {
            Orientation = Orientation.Vertical;
            var layout1 = new LinearLayout(context);
            layout1.SetGravity(GravityFlags.CenterVertical);
            layout1.LayoutParameters = new LinearLayout.LayoutParams
            (ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent, 1f);
            this.AddView(layout1);

            var layout2 = new LinearLayout(context);
            layout2.SetGravity(GravityFlags.CenterVertical);
            layout2.LayoutParameters = new LinearLayout.LayoutParams
            (ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent, 1f);
            this.AddView(layout2);

            var layout3 = new LinearLayout(context);
            layout3.SetGravity(GravityFlags.CenterVertical);
            layout3.LayoutParameters = new LinearLayout.LayoutParams
            (ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent, 1f);
            this.AddView(layout3);

            List<SmartKeyboardModel> Keyboard = new List<SmartKeyboardModel>() {
                new SmartKeyboardModel{Name = "7",Id = "7"},
                new SmartKeyboardModel{Name = "8",Id = "8"},
                new SmartKeyboardModel{Name = "9",Id = "9"},
                new SmartKeyboardModel{Name = "000",Id = "000"},
                new SmartKeyboardModel{Name = "X",Id = "Delete"},
                new SmartKeyboardModel{Name = "4",Id = "4"},
                new SmartKeyboardModel{Name = "5",Id = "5"},
                new SmartKeyboardModel{Name = "6",Id = "6"},
                new SmartKeyboardModel{Name = "00",Id = "00"},
                new SmartKeyboardModel{Name = "C",Id = "Clear"},
                new SmartKeyboardModel{Name = "1",Id = "1"},
                new SmartKeyboardModel{Name = "2",Id = "2"},
                new SmartKeyboardModel{Name = "3",Id = "3"},
                new SmartKeyboardModel{Name = "0",Id = "0"},
                new SmartKeyboardModel{Name = ".",Id = "."},
            };

            // column counts up to 5, then wraps and moves to the next row. Keys 0 to 4 fill the
            // first row (7 8 9 000 X), keys 5 to 9 the second (4 5 6 00 C), and keys 10 to 14 the
            // third (1 2 3 0 .).
            int row = 0;
            int column = 0;
            foreach (var item in Keyboard)
            {
                SmartButton btn = new SmartButton(context);
                // _buttonColor is still empty here, so every key starts tinted with "brandColor".
                btn.SetBackgroundTint(string.IsNullOrEmpty(_buttonColor) ? "brandColor" : _buttonColor);
                btn.Text = item.Name;
                btn.TextSize = 22;
                btn.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1f);

                if (row == 0)
                {
                    layout1.AddView(btn);
                }
                else if (row == 1)
                {
                    layout2.AddView(btn);
                }
                else
                {
                    layout3.AddView(btn);
                }

                column++;
                if (column > 4)
                {
                    row++;
                    column = 0;
                }

                if (item.Name.ToLower() == "c")
                    btn.Click += ClearButton_Click;
                else
                    btn.Click += Button_Click;

                // Tag holds Name, not Id, so the click handlers compare against "X" and "C" rather
                // than "Delete" and "Clear".
                btn.Tag = item.Name;

                this._lstButton.Add(btn);
            }
        }

        private void Button_Click(object sender, System.EventArgs e)
        {
            if (EditText == null)
                return;

            var btn = sender as Button;
            // Concatenating with string.Empty turns a null Tag into "" instead of throwing.
            var input = btn.Tag + string.Empty;

            // Only one dot is allowed. For "12.5", a second dot press returns here and neither dot
            // event is raised.
            if (input == "." && (EditText.Text + string.Empty).Contains("."))
                return;

            if (input == "X")
            {
                // Deletes one character from the end. For example "12.5" becomes "12.", and an
                // empty field stays empty.
                if (EditText.Text.Length > 0)
                {
                    EditText.Text = EditText.Text.Substring(0, EditText.Text.Length - 1);
                }

                // After a deletion, a formatted field is re-run through ToCurrencyString with 2 as
                // its second argument, whether or not it contains a dot.
                if (IsFormattedText)
                {
                    EditText.Text = SolmeVik.FENVOTRO.Utils.Conversion.ToCurrencyString(SolmeVik.FENVOTRO.Utils.Conversion.ConvertObjectToDecimal(EditText.Text), 2);
                }

                EditText.SetSelection(EditText.Text.Length);

                return;
            }
            else if (input == ".")
            {
                BeforeDotEditValueChanged?.Invoke(this, new EventArgs());
            }

            // Multi-digit keys append all their characters at once, so "000" turns "5" into
            // "5000".
            EditText.Text += input;

            // Formatting stops once the text holds a dot, so digits typed after the dot are
            // appended without conversion.
            if (IsFormattedText && !EditText.Text.Contains("."))
            {
                EditText.Text = SolmeVik.FENVOTRO.Utils.Conversion.ToCurrencyString(SolmeVik.FENVOTRO.Utils.Conversion.ConvertObjectToDecimal(EditText.Text), 2);
            }

            // Keeps the caret at the end, because assigning Text does not move it there.
            EditText.SetSelection(EditText.Text.Length);

            // For "12", a dot press raises BeforeDot while the text is still "12", then AfterDot
            // once it reads "12." with the caret at the end.
            if (input == ".")
            {
                AfterDotEditValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void ClearButton_Click(object sender, System.EventArgs e)
        {
            if (EditText == null)
                return;

            var btn = sender as Button;
            var input = btn.Tag + string.Empty;

            // Only the C key is wired here. It empties the field without reformatting and raises
            // neither dot event.
            if (input.ToLower() == "c")
            {
                EditText.Text = string.Empty;
            }
        }

        protected void Dismiss()
        {
            
        }

        /// <summary>
        /// Both dot events are raised only for an accepted dot press, with the keyboard as sender
        /// and empty EventArgs.
        /// </summary>
        public EventHandler AfterDotEditValueChanged;
        public EventHandler BeforeDotEditValueChanged;
    }
}
