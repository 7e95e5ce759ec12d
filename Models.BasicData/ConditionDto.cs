/*
 * Holds a condition with a nullable code, English and Arabic names and the int code of its
 * category, with an optional category object, and validates both names.
 */
using FluentValidation;
using Models.BasicData.Resource;

namespace Models.BasicData
{
    public class ConditionDto
    {
        public int? ConditionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Non-nullable, so an unset category code is 0 rather than null; no validator rule checks
        /// it.
        /// </summary>
        public int ConditioncategoryCode { get; set; }
        
        public virtual ConditionCategoryDto ConditionCategory { get; set; }
    }

    public class ConditionValidator : AbstractValidator<ConditionDto>
    {
        public ConditionValidator()
        {
            RuleFor(x => x.Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.NameRequired)
                .Length(0, 250);
            RuleFor(x => x.Arabic_Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.Arabic_NameRequired)
                .Length(0, 250);
        }
    }
}
