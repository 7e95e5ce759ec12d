/*
 * Records a security user's link to an organization structure code, starting with an empty
 * CreationDto audit whose fields are null.
 */
namespace Models.BasicData
{
    public class OrgStructureUserPrivilegeDto
    {
        public OrgStructureUserPrivilegeDto()
        {
            this.Audit = new CreationDto();
        }

        public int OrgStructureUserPrivilegeId { get; set; }
        public int SecurityUserCode { get; set; }
        public int OrganizationStructureCode { get; set; }
        public CreationDto Audit { get; set; }
    }
}
