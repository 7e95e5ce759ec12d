/*
 * Serves condition categories through the generic base and adds a lookup of several categories by
 * their codes in one query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;

namespace BLL.BasicData.AppServices
{
    public class ConditionCategoryAppService : AppService<ConditionCategory, ConditionCategoryDto, int>, IConditionCategoryAppService
    {
        public ConditionCategoryAppService(BasicDataContext context) : base(context)
        {
        }

        public async Task<List<ConditionCategoryDto>> GetByConditionCategoryIdz(List<int> conditionCategoryIdz)
        {
            // An empty list gives an empty result, codes with no row are skipped, and a code given
            // twice still yields its row once.
            return (await _context.ConditionCategory.Where(c => conditionCategoryIdz.Contains(c.ConditioncategoryCode)).ToListAsync())
                .Select(ToDto).ToList();
        }
    }
}
