/*
 * Location record linking place codes, a price policy, a warehouse, cash-flow and document-design
 * keys, and the posting accounts for room sales, service sales, minibar cost and rate differences.
 * Each account is kept as a key plus a copied id and name, so the text can fall out of step with
 * the account it names. Two string flags and two amounts hold the service-charge settings.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class Location : BaseInfoEntity, IStatusable, IListViewInfo
    {
        public long? AimagPkId { get; set; }
        public string AimagId { get; set; }
        public long? SoumPkId { get; set; }
        public string SoumId { get; set; }
        public long? PricePolicePkId { get; set; }
        public long? WarehousePkId { get; set; }
        public long? RoomSaleDebitAccountPkId { get; set; }
        public string RoomSaleDebitAccountId { get; set; }
        public string RoomSaleDebitAccountName { get; set; }
        public long? ServiceSaleDebitAccountPkId { get; set; }
        public string ServiceSaleDebitAccountId { get; set; }
        public string ServiceSaleDebitAccountName { get; set; }
        public long? MinibarCostAccountPkId { get; set; }
        public string MinibarCostAccountId { get; set; }
        public string MinibarCostAccountName { get; set; }
        public long? RateDiffGainAccountPkId { get; set; }
        public string RateDiffGainAccountId { get; set; }
        public string RateDiffGainAccountName { get; set; }
        public long? RateDiffLossAccountPkId { get; set; }
        public string RateDiffLossAccountId { get; set; }
        public string RateDiffLossAccountName { get; set; }
        public long? CashFlowPropertyPkId { get; set; }
        public long? CheckInDocumentDesignPkId { get; set; }
        public long? BillPrintDocumentDesignPkId { get; set; }
        public string DistrictCode { get; set; }

        //Үйлчилгээний төлбөр коммунал хувь хэмжээ
        public string UseRoomServiceCharge { get; set; }
        public string UseServiceCharge { get; set; }
        public decimal RoomServiceChargeAmount { get; set; }
        public decimal ServiceChargeAmount { get; set; }


        /// <summary>
        /// Status and IsClicked are NotMapped and held in memory only.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
