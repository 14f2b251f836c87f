/*
 * Pairs a file name with a URL string, with no other data or behaviour.
 */
namespace SolmeVik.HREmployeeMobile.Entity
{
    public class FileData
    {
        public string FileName { set; get; }
        public string FileUrl { set; get; }
    }

}
