/*
 * Lists nine application kinds, whose implicit values run 0 to 8 in declaration order.
 */
namespace SolmeVik.FENVOTRO.Application
{
    public enum ApplicationType
    {
        Sale,
        MicroPOS,
        Inventory,
        Restaurant,
        RestaurantPOS,
        Retail,
        RetailPOS,
        Accounting,
        TimeAttendance,
    }
}
