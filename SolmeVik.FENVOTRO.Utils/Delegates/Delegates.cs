namespace SolmeVik.FENVOTRO.Utils.Delegates
{
    public delegate void VoidDelegate();

    /// <summary>
    /// Takes a callback and a wait duration and yields another VoidDelegate.
    /// </summary>
    public delegate VoidDelegate CallBackDelegate(VoidDelegate callback, int waitDuration);
}
