/*
 * Position condition services: the base reads and remove by an int key. Save instead takes a whole
 * list limited to condition categories and returns 2, 1 or 0 for all, some or none saved, and
 * per-position lookups follow.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IPositionConditionAppService : IAppService
    {
        Task<List<PositionConditionDto>> GetAll();
        Task<PositionConditionDto> GetById(int id);
        Task<int> Save(List<PositionConditionDto> lstPositionCondition, List<int> conditionCategoryIdz);
        Task Remove(int id);
        Task<List<int>> GetConditionCategoryForPosition(string positionCode);
        Task<List<PositionConditionDto>> GetPositionConditionToPosition(string positionCode, List<int> conditionCategoryIdz);
        Task<List<ConditionCategoryDto>> GetAllConditionCategoryByPositionCode(string positionCode);
    }
}
