/*
 * Holds a company's contact, management and registry details on top of an inherited base entity,
 * and joins the shared status contract through a string Status.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class Company : BaseInfoEntity, IStatusable {
        public String Address { get; set; }
        public String DirectorName { get; set; }
        public String GeneralAccountantName { get; set; }
        public String FaxNumber { get; set; }
        public String PhoneNumber { get; set; }
        public String PostBoxNumber { get; set; }
        public String RegistryNumber { get; set; }
        /// <summary>
        /// Unlike most Status fields in these entities, this one has no NotMapped mark, so it is
        /// stored with the row.
        /// </summary>
        public string Status { get; set; }
    }
}
