/*
 * Audit fields for who created or modified a record and when; both dates are nullable.
 */
using System;

namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IAuditableEntity
    {
        DateTime? CreatedDate { get; set; }
        string CreatedBy { get; set; }
        DateTime? ModifiedDate { get; set; }
        string ModifiedBy { get; set; }
    }
}
