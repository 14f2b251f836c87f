/*
 * Callback contract: implementers receive an action as ItemClickEventArgs through OnAction.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RetailMobile.Entity.Interfaces
{
    public interface IActionListener
    {
        void OnAction(ItemClickEventArgs e);
    }
}
