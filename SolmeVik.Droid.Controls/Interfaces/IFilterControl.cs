/*
 * Contract for a filter control exposing its current value as an untyped object.
 */
namespace SolmeVik.Droid.Controls.Interfaces
{
    public interface IFilterControl
    {
        object GetValue();

        void SetValue(object value);
    }
}
