/*
 * Callback for a row button press; type defaults to zero.
 */
namespace SolmeVik.HREmployeeMobile.Entity
{
    public interface IActionButtonListener
    {
        void OnButtonClickListener(int position, int type = 0);
    }
}
