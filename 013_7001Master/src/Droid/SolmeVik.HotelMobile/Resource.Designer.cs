namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// Resource names the code writes with capitals; Android keeps resource files in lower case.
    /// </summary>
    public partial class Resource
    {
        public partial class Layout
        {
            public const int dialog_HouseKeepingStatus = dialog_housekeepingstatus;
        }
    }
}
