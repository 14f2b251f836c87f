namespace SolmeVik.FENVOTRO.Common
{
    public enum EntryMode
    {
        /// <summary>
        /// A new form is being executed to receive the entry of a new Primary Key ID, and to fill a new record in the database.
        /// </summary>
        New = 0,
        /// <summary>
        /// The form is being run to match records that already exist in the database.
        /// </summary>
        Edit = 1,
        /// <summary>
        /// The form is being run in read-only mode.
        /// </summary>
        View = 2,
        None = 3,
        /// <summary>
        /// The aliases share values with New and Edit, so they compare equal, and ToString may
        /// return any name of the shared value.
        /// </summary>
        Add = New,
        ADD = New,
        NEW = New,
        NEW_RECORD = New,
        Create = New,
        EDIT = Edit
    }
}
