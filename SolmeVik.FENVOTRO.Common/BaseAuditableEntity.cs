/*
 * Extends the base entity with who created and last modified a record and when; both timestamps
 * are nullable, so unset ones stay null.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Utils;
using System;

namespace SolmeVik.FENVOTRO.Common
{
    public class BaseAuditableEntity : BaseEntity, IAuditableEntity
    {
        public string CreatedBy { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime? ModifiedDate { get; set; }
    }
}
