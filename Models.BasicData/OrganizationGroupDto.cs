/*
 * Holds an organization group with names, an integer range and a create/modify audit, validates
 * the names and both range bounds, and also defines a record tying a structure, a group and a
 * manager code.
 */
using FluentValidation;
using Models.BasicData.Resource;

namespace Models.BasicData
{
    public class OrganizationGroupDto
    {
        public OrganizationGroupDto()
        {
            this.Audit = new CreateModifyDto();
        }

        public int? OrganizationGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int RangeFrom { get; set; }
        public int RangeTo { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class OrganizationGroupValidator : AbstractValidator<OrganizationGroupDto>
    {
        public OrganizationGroupValidator()
        {
            RuleFor(x => x.Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.NameRequired)
                .Length(0,250);
            RuleFor(x => x.Arabic_Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.Arabic_NameRequired)
                .Length(0,250);
            // NotNull never fails on a non-nullable int; NotEmpty fails on 0, the default, giving
            // MsgRangeFromRequired.
            RuleFor(x => x.RangeFrom)
                .NotNull()
                .NotEmpty()
                    .WithMessage(OrganizationGroupRes.MsgRangeFromRequired);
            // Checked as a separate rule: 0 fails both this and the one above, so it yields two
            // messages, while -3 passes NotEmpty and fails only here.
            RuleFor(x => x.RangeFrom)
                .GreaterThan(0)
                    .WithMessage(OrganizationGroupRes.MsgRangeFromValidate);
            RuleFor(x => x.RangeTo)
                .NotNull()
                .NotEmpty()
                    .WithMessage(OrganizationGroupRes.MsgRangeToRequired);
            // RangeTo follows the same pattern and is checked independently of RangeFrom.
            RuleFor(x => x.RangeTo)
                .GreaterThan(0)
                    .WithMessage(OrganizationGroupRes.MsgRangeToValidate);

        }
    }

    public class OrganizationStructureAndGroupsDto
    {
        public int OrganizationStructureAndGroupsCode { get; set; }
        public int OrganizationStructureId { get; set; }
        public int OrganizationGroupCode { get; set; }
        public int ManagerCode { get; set; }
    }
}
