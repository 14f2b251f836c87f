namespace SolmeVik.HotelMobile.Entity.BusinessModel
{
    /// <summary>
    /// Төлөх үлдэгдэл ба төлсөн дүн
    /// </summary>
    public class PaidPaymentModel
    {
        /// <summary>
        /// This only carries the two amounts; nothing here ties Balance to PaidAmount.
        /// </summary>
        public decimal Balance { get; set; }
        public decimal PaidAmount { get; set; }
    }
}
