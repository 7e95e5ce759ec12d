/*
 * Organization structure services: the base operations, moving a structure under another parent,
 * the next code under a parent, the next category by priority, and the chart and group views.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IOrganizationStructureAppService : IAppService<OrganizationStructureDto, int>
    {
        Task<bool> ChangeParentOrganizationStructure(int organizationStructureId, int newParentCode);
        Task<int> GetNextCodeByParent(int parentId);
        Task<List<OrganizationStructureDto>> GetOrganizationStructureChart(int organizationStructureId, int? groupId);
        Task<OrganizationCategoryDto> GetCategoryToNextStructure(int organizationStructureId);
        Task<List<OrganizationStructureDto>> GetOrganizationStructureWithGroups(int groupId);
    }
}
