/*
 * Service document header bound to one room and, optionally, to a check-in, with Status stored as
 * a mapped column.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
  public class ServiceDocument : BaseDocumentEntity,IStatusable
  {
    public string RoomId { get; set; }
    public long RoomPkId { get; set; }
    public long? CheckInHeaderPkId { get; set; }
    public string Status { get; set; }

  }
}
