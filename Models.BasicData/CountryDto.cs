/*
 * Holds a country's nullable code and its English and Arabic names, with a validator that rejects
 * null, empty or whitespace names and names over 250 characters.
 */
using FluentValidation;
using Models.BasicData.Resource;

namespace Models.BasicData
{
    public class CountryDto
    {
        public int? CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class CountryValidator : AbstractValidator<CountryDto>
    {
        public CountryValidator()
        {
            RuleFor(x => x.Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.NameRequired)
                .Length(0,250);
            // Only the NotEmpty failure uses the resource text; the NotNull and Length failures
            // fall back to default messages.
            RuleFor(x => x.Arabic_Name)
                .NotNull()
                .NotEmpty()
                    .WithMessage(BasicDataCommonRes.Arabic_NameRequired)
                .Length(0, 250);
        }
    }
}
