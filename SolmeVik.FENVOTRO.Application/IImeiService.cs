/*
 * Declares a one-method contract whose implementers return an Imei value as a string.
 */
namespace SolmeVik.FENVOTRO.Application
{
    public interface IImeiService
    {
        string GetImei();
    }
}
