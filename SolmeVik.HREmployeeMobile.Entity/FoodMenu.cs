/*
 * Menu for one organization with a picture and one free-text entry per weekday. Qty and ImageUrl
 * are unmapped and held only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class FoodMenu : BaseInfoEntity
    {
        /// <summary>
        /// OrganizationPkId is a required long, so an unset value reads as 0.
        /// </summary>
        public long OrganizationPkId { set; get; }
        public Byte[] Picture
        {
            get; set;
        }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        [NotMapped]
        public decimal Qty { get; set; }
        [NotMapped]
        public string ImageUrl { get; set; }
    }
}
