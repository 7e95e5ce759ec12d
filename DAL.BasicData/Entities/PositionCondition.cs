/*
 * Join row tying a condition to a position, with an IsMandatory flag. PositionCode is a string
 * foreign key to Position's string key, and ConditionCode is a required int key to Condition.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class PositionCondition
    {
        [Key]
        public int PositionConditionCode { get; set; }
        public string PositionCode { get; set; }
        public int ConditionCode { get; set; }
        public bool IsMandatory { get; set; }

        [ForeignKey(nameof(PositionCode))]
        public Position Position { get; set; }
        [ForeignKey(nameof(ConditionCode))]
        public Condition Condition { get; set; }
    }
}
