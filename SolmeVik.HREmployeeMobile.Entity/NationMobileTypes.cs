/*
 * Defines the Aimag region entity, which is linked to a country and a parent.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    /// <summary>
    /// Needs a CountryPkId, which is not nullable. Its coordinates are optional decimals.
    /// </summary>
    public class Aimag : BaseInfoEntity, IGroupTreeEntity, IListViewInfo
    {

        public Int64 CountryPkId { get; set; }
        public Int64? ParentPkId { get; set; }
        public string SortedOrder { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }

        #region NotMapped Properties

        [NotMapped]
        public bool IsClicked { get; set; }

        #endregion
    }
}
