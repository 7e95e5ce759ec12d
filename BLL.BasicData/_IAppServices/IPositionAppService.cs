/*
 * Position services keyed by a string code, plus the positions of one job category.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IPositionAppService : IAppService<PositionDto, string>
    {
        Task<List<PositionDto>> GetJobsByCategory(int jobCategoryCode);
    }
}
