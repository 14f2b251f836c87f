/*
 * Seven event kinds; with no explicit values, View is 0 and Cancel is 6.
 */
namespace SolmeVik.RetailMobile.Entity.Enums
{
    public enum EventType
    {
        View,Add,Edit,Post,Delete
        ,Ok, Cancel
    }
}
