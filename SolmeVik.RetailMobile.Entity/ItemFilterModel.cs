/*
 * Pairs an entity key, code and name with an integer item count.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemFilterModel
    {
        public long PkId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public int ItemCount { get; set; }
    }
}
