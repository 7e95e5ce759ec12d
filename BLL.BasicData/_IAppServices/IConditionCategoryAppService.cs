/*
 * Condition category services: LogData and a lookup of categories by a list of codes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IConditionCategoryAppService : IAppService
    {
        Task<List<ConditionCategoryDto>> GetByConditionCategoryIdz(List<int> conditionCategoryIdz);
    }
}
