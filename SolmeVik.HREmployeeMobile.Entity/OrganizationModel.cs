/*
 * Read model of an organization, with the business type name, director, contact data, statement
 * texts and logo.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class OrganizationModel : BaseEntity
    {
        public string OrganizationName { set; get; }
        public DateTime? EstablishedDate { set; get; }
        public string BusinessTypeName { set; get; }
        public string DirectorName { set; get; }
        public string Address { set; get; }
        public string PhoneNumber { set; get; }
        public string Mission { set; get; }
        public string Foresight { set; get; }
        public string Goal { set; get; }
        public string Catchword { set; get; }
        public byte[] Logo { set; get; }
        public string Wealth { set; get; }
        /// <summary>
        /// Formats EstablishedDate as yyyy/MM/dd using the culture's date separator. It gives an
        /// empty string when the date is null instead of throwing.
        /// </summary>
        [NotMapped]
        public string EstablishedDateString { get { return EstablishedDate?.ToString("yyyy/MM/dd") ?? string.Empty; } }
    }
}
