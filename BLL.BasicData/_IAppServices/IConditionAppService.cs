/*
 * Condition services: only the base operations, keyed by an int.
 */
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IConditionAppService : IAppService<ConditionDto, int>
    {
    }
}
