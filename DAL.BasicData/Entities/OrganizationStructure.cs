/*
 * Node of the organization tree: OrganizationStructureId is the key, while
 * OrganizationStructureCode is a separate number, and ParentId points to another node or is null
 * at the root. Category and group links come through foreign keys. The group list starts empty, so
 * a new instance holds an empty list rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class OrganizationStructure : CreateModify
    {
        [Key]
        public int OrganizationStructureId { get; set; }
        public int OrganizationStructureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Nickname { get; set; }
        public string Arabic_Nickname { get; set; }
        public int? ParentId { get; set; }
        public int? OrganizationCategoryCode { get; set; }
        public int EmployeeCode { get; set; }

        [ForeignKey(nameof(ParentId))]
        public OrganizationStructure Parent { get; set; }
        [ForeignKey(nameof(OrganizationCategoryCode))]
        public OrganizationCategory OrganizationCategory { get; set; }
        public List<OrganizationStructureAndGroups> OrganizationStructureAndGroups { get; set; } = new List<OrganizationStructureAndGroups>();
    }
}
