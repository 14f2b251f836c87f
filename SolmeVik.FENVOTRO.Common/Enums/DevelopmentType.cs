/*
 * Names six development types, with default values 0 to 5 in declared order.
 */
namespace SolmeVik.FENVOTRO.Common.Enums
{
    public enum DevelopmentType
    {
        Droid,
        XamarinForms,
        iOS,
        Development,
        Demo,
        Softwarehouse
    }
}
