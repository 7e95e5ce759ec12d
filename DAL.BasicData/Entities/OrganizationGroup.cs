/*
 * Group that organization structures can join, with create and modify audit columns and an integer
 * range from RangeFrom to RangeTo.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class OrganizationGroup : CreateModify
    {
        [Key]
        public int OrganizationGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int RangeFrom { get; set; }
        public int RangeTo { get; set; }
    }
}
