namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IEntity
    {
    }

    /// <summary>
    /// Members match BaseInfoEntity, which implements this interface.
    /// </summary>
    public interface IInfoEntity
    {
        long PkId { get; set; }

        string Id { get; set; }

        string Name { get; set; }
    }
}
