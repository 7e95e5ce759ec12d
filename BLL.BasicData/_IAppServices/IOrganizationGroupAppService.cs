/*
 * Organization group services: the base operations plus a paged quick search by name.
 */
using System.Collections.Generic;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IOrganizationGroupAppService : IAppService<OrganizationGroupDto, int>
    {
        List<OrganizationGroupDto> SearchOrganizationGroup(BasicQuickSearchDto search);
    }
}
