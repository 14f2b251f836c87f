/*
 * Stored file with its bytes, type and size, plus an optional organization and department. FileUrl
 * and FileSizeStr are unmapped and exist only in memory.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class FileDesign : BaseInfoEntity, IStatusable
    {
        public string FileName { set; get; }
        public string FileType { set; get; }
        public Int64? OrganizationPkId { set; get; }
        public Int64? DepartmentPkId { set; get; }
        public string DesignType { set; get; }
        public Int64 FileSize { set; get; }
        public byte[] FileData { set; get; }
        [NotMapped]
        public string Status { set; get; }
        [NotMapped]
        public string FileUrl { set; get; }
        [NotMapped]
        public string FileSizeStr
        {
            // Picks the largest 1024-based unit the size reaches and divides with integer
            // division, so fractions are dropped. For example, 1536 gives "1 KB" and 5000000 gives
            // "4 MB".
            get
            {
                // Negative sizes also land here, so -5 gives "-5 B".
                if (FileSize < 1024)
                {
                    return string.Format("{0} B", FileSize);
                }

                if (FileSize < 1048576)
                {
                    return string.Format("{0} KB", FileSize / 1024);
                }

                if (FileSize < 1073741824)
                {
                    return string.Format("{0} MB", FileSize / 1048576);
                }

                return string.Format("{0} GB", FileSize / 1073741824);
            }
        }
    }
}
