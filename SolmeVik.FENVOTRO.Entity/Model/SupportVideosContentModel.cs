using System.Collections.Generic;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class SupportVideosContentModel
    {
        public List<SupportVideosContent> VideosContents { get; set; }
        public List<SupportVideosContentGroup> VideosContentGroups { get; set; }
    }

    public class SupportVideosContentGroup : BaseInfoEntity
    {
        /// <summary>
        /// Held as a string, so comparisons are textual: "10" sorts before "2".
        /// </summary>
        public string SortedOrder { get; set; }
    }
}
