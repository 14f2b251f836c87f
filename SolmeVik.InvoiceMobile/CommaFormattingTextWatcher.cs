/*
 * Reformats an EditText's number as digit groups with no decimals each time its text changes. It
 * strips commas, parses the rest as a double and writes back the N0-formatted value. It detaches
 * itself while writing so that its own edit does not trigger it again.
 */
using Android.Text;
using Android.Widget;
using Java.Lang;

namespace SolmeVik.InvoiceMobile
{
    public class CommaFormattingTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
    {
        private EditText _editText;
        private bool _isEditing;

        public CommaFormattingTextWatcher(EditText txtSalePrice)
        {
            _editText = txtSalePrice;
        }

        public void AfterTextChanged(IEditable s)
        {
            if (_isEditing) return;
            _isEditing = true;

            // Commas are stripped first, so typing "12,3456" parses as 123456 and is shown again
            // as "123,456" where the culture's group separator is a comma.
            var input = s.ToString().Replace(",", string.Empty);
            double number;

            // Empty or non-numeric text fails TryParse and is left untouched.
            if (double.TryParse(input, out number))
            {
                _editText.RemoveTextChangedListener(this);
                _editText.Text = string.Format("{0:N0}", number);
                // Setting Text resets the caret, so it is moved to the end to keep the user typing
                // after the last digit.
                _editText.SetSelection(_editText.Text.Length);
                _editText.AddTextChangedListener(this);
            }

            _isEditing = false;
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {

        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {

        }
    }
}
