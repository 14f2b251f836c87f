using Android.Content;
using System;
using System.Collections.Generic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Угаалгын баримтын мөр
    /// </summary>
    public class LaundryServiceAdapter : ServiceLineAdapter<LaundryLine>
    {
        public LaundryServiceAdapter(Context context, List<LaundryLine> listModels, Action dismiss = null) : base(context, listModels, dismiss)
        {

        }

        /// <summary>
        /// Maps laundry fields for ServiceLineAdapter. A missing price, quantity or amount is shown
        /// as 0 rather than failing.
        /// </summary>
        protected override string GetName(LaundryLine row) => row.HotelServiceName;

        protected override decimal GetPrice(LaundryLine row) => row.Price.GetValueOrDefault();

        protected override decimal GetQty(LaundryLine row) => row.Qty.GetValueOrDefault();

        protected override decimal GetAmount(LaundryLine row) => row.Amount.GetValueOrDefault();
    }
}
