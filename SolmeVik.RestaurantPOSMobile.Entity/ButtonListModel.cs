/*
 * Holds one list button's Id, display name and image name.
 */
namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class ButtonListModel
    {

        public string Id { get; set; }

        public string Name { get; set; }

        public string ImageName { get; set; }
    }
}
