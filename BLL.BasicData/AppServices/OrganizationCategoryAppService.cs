/*
 * Serves organization categories through the generic base and exposes its quick search. That
 * search filters on Name or Arabic_Name, orders by key and returns one page.
 */
using System.Collections.Generic;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;

namespace BLL.BasicData.AppServices
{
    public class OrganizationCategoryAppService : AppService<OrganizationCategory, OrganizationCategoryDto, int>, IOrganizationCategoryAppService
    {
        public OrganizationCategoryAppService(BasicDataContext context) : base(context)
        {
        }

        public List<OrganizationCategoryDto> SearchOrganizationCategory(BasicQuickSearchDto search)
        {
            return Search(search);
        }
    }
}
