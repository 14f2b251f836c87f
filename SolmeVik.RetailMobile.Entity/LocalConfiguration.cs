/*
 * Key-value setting row stored in SQLite: LocalPkId is the primary key, Id names the setting and
 * Value holds it as text.
 */
using SolmeVik.RetailMobile.Entity.Interfaces;
using SQLite;

namespace SolmeVik.RetailMobile.Entity
{
    public class LocalConfiguration : ILocalEntity
    {
        [PrimaryKey]
        public long LocalPkId {get;set;}

        public string Id { get; set; }

        public string Value { get; set; }
    }
}
