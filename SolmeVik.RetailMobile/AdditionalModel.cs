/*
 * Declares an internal class named AdditionalModel that has no fields, properties or methods.
 */
namespace SolmeVik.RetailMobile
{
    class AdditionalModel
    {
    }
}
