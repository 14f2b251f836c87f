using Android.Content;
using System;
using System.Collections.Generic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Өрөөний үйлчилгээний баримтын мөр
    /// </summary>
    public class RoomServiceAdapter : ServiceLineAdapter<RoomServiceLine>
    {
        public RoomServiceAdapter(Context context, List<RoomServiceLine> listModels, Action dismiss = null) : base(context, listModels, dismiss)
        {

        }

        protected override string GetName(RoomServiceLine row) => row.HotelServiceName;

        /// <summary>
        /// Price and Qty are used as they are. Only a missing Amount is turned into 0.
        /// </summary>
        protected override decimal GetPrice(RoomServiceLine row) => row.Price;

        protected override decimal GetQty(RoomServiceLine row) => row.Qty;

        protected override decimal GetAmount(RoomServiceLine row) => row.Amount.GetValueOrDefault();
    }
}
