/*
 * Holds a single settable string, Value, with no logic or validation.
 */
namespace SolmeVik.Droid.UI
{
    public class ComboListSelectionChangedArg
    {
        public string Value { get; set; }
    }
}
