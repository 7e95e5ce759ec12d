/*
 * Describes one unit of an organization structure with names, nicknames, parent and category
 * links, group assignments and display and employee details, and builds a new unit for creation
 * through a factory. The constructor gives every instance an empty audit, which the factory
 * replaces with creation data; the validator has no rules.
 */
using System.Collections.Generic;
using FluentValidation;

namespace Models.BasicData
{
    public class OrganizationStructureDto
    {
        public int? OrganizationStructureId { get; set; }
        public int OrganizationStructureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Nickname { get; set; }
        public string Arabic_Nickname { get; set; }
        public int? ParentId { get; set; }
        public int? OrganizationCategoryCode { get; set; }
        public List<OrganizationStructureAndGroupsDto> OrganizationStructureAndGroups { get; set; }
        public string EmployeeName { get; set; }
        public string OrganizationStructureName { get; set; }
        public List<int> OrganizationGroup { get; set; }
        public string EmployeNameAr { get; set; }
        public int EmployeeCode { get; set; }
        public string CategoryBackgroundColor { get; set; }
        public string CategoryFontColor { get; set; }
        public int CategoryFontSize { get; set; }
        public byte ViewInOrgChart { get; set; }
        public string HiringDate { get; set; }
        public string PositionName { get; set; }
        public string PositionNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public CreateModifyDto Audit { get; set; }

        public OrganizationStructureDto()
        {
            this.Audit = new CreateModifyDto();
        }

        /// <summary>
        /// The initializer runs after the constructor, so Audit ends up with CreatedBy = userCode
        /// and CreationDate = date while the modification fields stay null; nicknames copy the
        /// names, and OrganizationStructureId and the lists stay null.
        /// </summary>
        public static OrganizationStructureDto CreateFactory(int organizationStructureCode, string name, string arabic_Name, int parentId, int userCode, System.DateTime date, int organizationCategoryId)
        {
            // ParentId comes from a non-nullable parameter, so a unit built here never has a null
            // parent.
            return new OrganizationStructureDto()
            {
                OrganizationStructureCode = organizationStructureCode,
                Name = name,
                Arabic_Name = arabic_Name,
                ParentId = parentId,
                Audit = CreateModifyDto.CreateFactory(userCode, date, CreateModifyDto.FillOptions.CreationProperties),
                OrganizationCategoryCode = organizationCategoryId,
                Nickname = name,
                Arabic_Nickname = arabic_Name
            };
        }

    }

    /// <summary>
    /// Has no rules, so every OrganizationStructureDto passes it.
    /// </summary>
    public class OrganizationStructureValidator : AbstractValidator<OrganizationStructureDto>
    {
        public OrganizationStructureValidator()
        {
        }
    }
}
