/*
 * Services that grant a security user organization structures and employees: replace the grants,
 * read the granted structure codes, and list candidate employees.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IOrganizationStructureUserPrivilegeAppService : IAppService
    {
        Task Save(OrgStructureUserEmployeeDto value);
        Task<List<int>> GetOrganizationStructureIdz(int userId);
        Task<List<OrgStructureUserEmployeeDto>> GetOrgStructureUserEmployees(int userId, string organizationStructureIdz, string country);
    }
}
