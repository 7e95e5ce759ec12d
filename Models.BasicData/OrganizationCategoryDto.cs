/*
 * Holds an organization category's names, priority and org-chart display settings, with a
 * create/modify audit and a validator for the names.
 */
using FluentValidation;
using Models.BasicData.Resource;

namespace Models.BasicData
{
    public class OrganizationCategoryDto
    {
        /// <summary>
        /// Audit starts as an empty CreateModifyDto, so its fields can be set without a null check;
        /// all four start null.
        /// </summary>
        public OrganizationCategoryDto()
        {
            this.Audit = new CreateModifyDto();
        }

        public int? OrganizationCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int priority { get; set; }
        public int FontSize { get; set; }
        public string Color { get; set; }
        public string FontColor { get; set; }
        public byte ViewInOrgChart { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class OrganizationCategoryValidator : AbstractValidator<OrganizationCategoryDto>
    {
        public OrganizationCategoryValidator()
        {
            // WithMessage covers only NotEmpty; the priority, font, color and chart fields have no
            // rules.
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
