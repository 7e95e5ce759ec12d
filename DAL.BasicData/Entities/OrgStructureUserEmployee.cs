/*
 * Row linking a security user to one employee within one organization structure, with creation
 * columns inherited from Creation.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.BasicData.Entities
{
    public class OrgStructureUserEmployee : Creation
    {
        [Key]
        public int OrgStructureUserEmployeeId { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
        public int OrganizationStructureCode { get; set; }
    }
}
