/*
 * Callbacks for taps on filter tags and year tags.
 */
namespace SolmeVik.HREmployeeMobile.Entity
{
    public interface IFilterTagListener
    {
        void OnFilterTagClickListener(int position);
        void OnYearTagClickListener(int position);
    }
}
