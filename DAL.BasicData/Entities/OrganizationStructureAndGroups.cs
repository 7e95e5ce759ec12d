/*
 * Join row placing one organization structure in one organization group, with its own key and a
 * ManagerCode. Both foreign keys are non-nullable ints, so each row needs an existing structure
 * and an existing group.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.BasicData.Entities
{
    public class OrganizationStructureAndGroups
    {
        [Key]
        public int OrganizationStructureAndGroupsCode { get; set; }
        public int OrganizationStructureId { get; set; }
        public int OrganizationGroupCode { get; set; }
        public int ManagerCode { get; set; }

        [ForeignKey(nameof(OrganizationStructureId))]
        public OrganizationStructure OrganizationStructure { get; set; }
        [ForeignKey(nameof(OrganizationGroupCode))]
        public OrganizationGroup OrganizationGroup { get; set; }
    }
}
