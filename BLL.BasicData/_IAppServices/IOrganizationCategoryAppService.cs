/*
 * Organization category services: the base operations plus a paged quick search by name.
 */
using System.Collections.Generic;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IOrganizationCategoryAppService : IAppService<OrganizationCategoryDto, int>
    {
        List<OrganizationCategoryDto> SearchOrganizationCategory(BasicQuickSearchDto search);
    }
}
