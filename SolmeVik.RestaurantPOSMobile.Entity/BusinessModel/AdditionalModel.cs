/*
 * Wraps a single Company as its only settable property.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity.BusinessModel
{
    public class AdditionalModel
    {
        public Company Company { get; set; }
    }
}
