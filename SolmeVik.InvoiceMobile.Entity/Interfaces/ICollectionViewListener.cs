/*
 * Reports a clicked row index together with an event-type string.
 */
using System;
namespace SolmeVik.InvoiceMobile.Entity.Interfaces
{
    public interface ICollectionViewListener
    {
        void RowClicked(int rowIndex, String eventType);
    }
}
