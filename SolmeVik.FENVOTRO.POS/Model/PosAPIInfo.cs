/*
 * Groups the register, branch and POS identifiers with a database directory path, all as strings.
 */
namespace SolmeVik.FENVOTRO.POS.Model
{
    public class PosAPIInfo
    {
        public string RegisterNo { get; set; }
        public string BranchNo { get; set; }
        public string PosId { get; set; }
        public string DbDirPath { get; set; }
    }
}
