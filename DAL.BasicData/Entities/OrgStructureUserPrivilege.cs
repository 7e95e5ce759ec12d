/*
 * Row giving a security user one organization structure, stamped with the creation columns from
 * Creation.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class OrgStructureUserPrivilege : Creation
    {
        [Key]
        public int OrgStructureUserPrivilegeId { get; set; }
        public int SecurityUserCode { get; set; }
        public int OrganizationStructureCode { get; set; }
    }
}
