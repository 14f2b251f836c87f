using System.Collections.Generic;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RestaurantPOSMobile.Entity;
using Xunit;

namespace SolmeVik.Tests.Framework
{
    public class GenericObjectSetTests
    {
        [Fact]
        public void ObjectsAndListsGoToTheirSlotsAndSurviveTheWire()
        {
            var set = new GenericObjectSet();
            // A single object takes a slot named by its type; the list below takes the second
            // slot, List1.
            set.Set(new SaleHeader { DocumentNumber = "R-0001", Status = EntityStatus.ADDED });
            set.Set(new List<SaleLine> { new SaleLine { ItemName = "Цуйван", Qty = 2 } });
            // Adding by type name appends to the existing SaleLine list, so both lines come back
            // in one list.
            set.AddObjectToList("SaleLine", new SaleLine { ItemName = "Цай", Qty = 1 });

            Assert.Equal("SaleHeader", set.GenericObjectTypeMapper[0].TypeName);
            Assert.False(set.GenericObjectTypeMapper[0].IsList);
            Assert.Equal("List1", set.GenericObjectTypeMapper[1].PropertyName);
            Assert.True(set.GenericObjectTypeMapper[1].IsList);

            var received = JsonConvert.DeserializeObject<GenericObjectSet>(JsonConvert.SerializeObject(set));
            // After the JSON round trip, the first object comes back as JSON text and is parsed
            // again; EntityStatus.ADDED travels as "A".
            var header = JsonConvert.DeserializeObject<SaleHeader>(received.Get(0) + "");
            var lines = JsonConvert.DeserializeObject<List<SaleLine>>(JsonConvert.SerializeObject(received.Get(0, true)));

            Assert.Equal("R-0001", header.DocumentNumber);
            Assert.Equal("A", header.Status);
            Assert.Equal(new[] { "Цуйван", "Цай" }, lines.ConvertAll(l => l.ItemName));
        }
    }
}
