/*
 * Declares an internal class named CustomPrintData that has no fields, properties or methods.
 */
namespace SolmeVik.RetailMobile
{
    class CustomPrintData
    {
    }
}
