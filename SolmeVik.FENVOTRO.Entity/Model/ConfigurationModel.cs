/*
 * Groups a list of Configuration entries with a list of Constant entries.
 */
using System.Collections.Generic;

namespace SolmeVik.FENVOTRO.Entity.Model
{
    public class ConfigurationModel
    {
        public List<Configuration> Configurations { get; set; }
        public List<Constant> Constants { get; set; }
    }
}
