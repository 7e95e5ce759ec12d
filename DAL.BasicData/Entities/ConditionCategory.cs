/*
 * Category that a Condition points to by ConditioncategoryCode, with English and Arabic names.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class ConditionCategory
    {
        [Key]
        public int ConditioncategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
