using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HotelMobile.Entity
{
    public class FinanceCustomerView : BaseInfoEntity, IListViewInfo
    {
        private string hasLocal;

        public string HasLocal
        {
            get { return this.hasLocal; }
            // The first value assigned while Imported is null or empty is copied into Imported;
            // later assignments change only HasLocal. For example, setting "1" then "0" leaves
            // Imported "1" and HasLocal "0". An empty value leaves Imported empty, so the next
            // assignment is copied again. If Imported is set first, no copy happens.
            set
            {
                if (string.IsNullOrEmpty(this.Imported))
                {
                    this.Imported = value;
                }

                this.hasLocal = value;
            }
        }

        /// <summary>
        /// Харилцагчийн Id
        /// </summary>
        public string ViewId { get; set; }

        /// <summary>
        /// Харилцагчийн овог
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Регистер
        /// </summary>
        public string RegistryNumber { get; set; }

        /// <summary>
        /// Идэвхтэй төлөв
        /// </summary>
        public string ActiveStatus { get; set; }

        /// <summary>
        /// Харилцагчийн бүлэг
        /// </summary>
        public long? CustomerGroupPkId { get; set; }

        /// <summary>
        /// Төрөл 0: ААН, 1: Хувь хүн
        /// </summary>
        public string CustomerType { get; set; }

        /// <summary>
        /// 0 - ҮБ-н харилцагч биш
        /// 1 - ҮБ-н харилцагч
        /// </summary>
        public string IsCitizen { get; set; }

        /// <summary>
        /// 0 - НӨАТ төлөгч биш
        /// 1 - НӨАТ төлөгч
        /// </summary>
        public string IsVatPayer { get; set; }

        /// <summary>
        /// И-мэйл хаяг
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Харилцагчийн үнийн бүлгийн PkId
        /// </summary>
        public long? PriceChannelPkId { get; set; }

        /// <summary>
        /// Утас
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Харилцагчийн хариацаж буй хаяг
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// АП эхэнт үлдэгдэл
        /// </summary>
        public decimal? ApEndAmt { get; set; }

        /// <summary>
        /// АР эхэнт үлдэгдэл
        /// </summary>
        public decimal? ArEndAmt { get; set; }

        /// <summary>
        /// Импорт хийх өмнө локал lock хийсэн эсэх
        /// </summary>
        [NotMapped]
        public string Imported { get; set; }

        /// <summary>
        /// IsClicked exists only in memory and starts false.
        /// </summary>
        [NotMapped]
        public bool IsClicked { get; set; }
    }
}
