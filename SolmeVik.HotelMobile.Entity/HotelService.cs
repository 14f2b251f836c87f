/*
 * Billable hotel service with a price and optional type and group keys. Unlike on Bank, neither
 * Status nor IsClicked carries NotMapped, so both stay in the mapping.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class HotelService : BaseInfoEntity, IStatusable, IListViewInfo
    {
        public decimal Price { get; set; }
        public long? HotelServiceTypePkId { get; set; }
        public long? HotelServiceGroupPkId { get; set; }

        public string Status { get; set; }

        public bool IsClicked { get; set; }
    }
}
