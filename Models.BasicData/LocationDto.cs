/*
 * Holds one location's data: its names in two languages, company and manager names, telephone and
 * address parts, flags, a date and logo strings; it has no behaviour of its own.
 */
using System;

namespace Models.BasicData
{
    public class LocationDto
    {
        /// <summary>
        /// A byte, so location codes range from 0 to 255, and MainLink below shares that range.
        /// </summary>
        public byte LocationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Nullable flags and dates here can be unset, which is distinct from false or a real
        /// value.
        /// </summary>
        public bool? Closed { get; set; }
        public string ArabicCompanyAddress { get; set; }
        public string ArabicCompanyArea { get; set; }
        public string GMArabicName { get; set; }
        public string GMEnglishName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyArabicName { get; set; }
        public byte? MainLink { get; set; }
        public string Telephone { get; set; }
        public string Area { get; set; }
        public string Office { get; set; }
        public string HrManager { get; set; }
        public string LowStatus { get; set; }
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string Village { get; set; }
        public string Section { get; set; }
        public string City { get; set; }
        public string Insurnumber { get; set; }
        public DateTime? MyDate { get; set; }
        public string AsBe { get; set; }
        public string Confess { get; set; }
        public bool? IsMain { get; set; }
        public int? ManagerCode { get; set; }
        public string LocationLogo { get; set; }
        public string LocationLogoBase { get; set; }
    }
}
