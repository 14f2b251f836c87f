using Android.Content;
using System;
using System.Collections.Generic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Минибарын баримтын мөр
    /// </summary>
    public class MinibarServiceAdapter : ServiceLineAdapter<MinibarLine>
    {
        public MinibarServiceAdapter(Context context, List<MinibarLine> listModels, Action dismiss = null) : base(context, listModels, dismiss)
        {

        }

        protected override string GetName(MinibarLine row) => row.ItemName;

        protected override decimal GetPrice(MinibarLine row) => row.Price.GetValueOrDefault();

        /// <summary>
        /// Qty is used as it is. A missing Price or Amount is shown as 0.
        /// </summary>
        protected override decimal GetQty(MinibarLine row) => row.Qty;

        protected override decimal GetAmount(MinibarLine row) => row.Amount.GetValueOrDefault();
    }
}
