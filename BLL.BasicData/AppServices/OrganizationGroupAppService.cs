/*
 * Serves organization groups through the generic base and exposes its quick search. That search
 * filters on Name or Arabic_Name, orders by key and returns one page.
 */
using System.Collections.Generic;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;

namespace BLL.BasicData.AppServices
{
    public class OrganizationGroupAppService : AppService<OrganizationGroup, OrganizationGroupDto, int>, IOrganizationGroupAppService
    {
        public OrganizationGroupAppService(BasicDataContext context) : base(context)
        {
        }

        public List<OrganizationGroupDto> SearchOrganizationGroup(BasicQuickSearchDto search)
        {
            return Search(search);
        }
    }
}
