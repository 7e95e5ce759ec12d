/*
 * Condition row linked through ConditioncategoryCode to its ConditionCategory; that foreign key is
 * a non-nullable int, so every condition must point to a category.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class Condition
    {
        [Key]
        public int ConditionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ConditioncategoryCode { get; set; }

        [ForeignKey(nameof(ConditioncategoryCode))]
        public ConditionCategory ConditionCategory { get; set; }
    }
}
