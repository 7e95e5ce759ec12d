/*
 * Application service contract for religions keyed by byte codes; it adds no members of its own to
 * IAppService.
 */
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface IReligionAppServices : IAppService<ReligionDto, byte>
    {
    }
}
