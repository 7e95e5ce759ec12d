/*
 * Holds a religion's byte code, names in two languages and a nullable MDT date, with a validator
 * for the names.
 */
using FluentValidation;
using Models.BasicData.Resource;
using System;

namespace Models.BasicData
{
    public class ReligionDto
    {
        public byte? ReligionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime? MDT { get; set; }
    }

    public class ReligionValidator : AbstractValidator<ReligionDto>
    {
        public ReligionValidator()
        {
            // Names here are capped at 30 characters rather than 250; only the NotEmpty failure
            // uses the resource message.
            RuleFor(x => x.Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.NameRequired)
                .Length(0,30);
            RuleFor(x => x.Arabic_Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.Arabic_NameRequired)
                .Length(0, 30);
        }
    }
}
