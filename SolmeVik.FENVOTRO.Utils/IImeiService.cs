namespace SolmeVik.FENVOTRO.Utils
{
    /// <summary>
    /// Platform code supplies these implementations; MobileUtils tolerates them being unset.
    /// </summary>
    public interface IImeiService
    {
        string GetImei();

        string GetPhoneNumber();

        string GetOSName();
    }

    public interface IMobileService
    {
        void UpgradeApp();
    }

    public interface ICheckInternet
    {
        bool IsConnected();
    }
}
