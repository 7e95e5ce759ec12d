/*
 * Links a position, keyed by a string code, to a condition by int code, with mandatory and
 * selected flags and the condition object.
 */
namespace Models.BasicData
{
    public class PositionConditionDto
    {
        public int? PositionConditionCode { get; set; }
        public string PositionCode { get; set; }
        public int ConditionCode { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsSelected { get; set; }

        public virtual ConditionDto Condition { get; set; }

    }
}
