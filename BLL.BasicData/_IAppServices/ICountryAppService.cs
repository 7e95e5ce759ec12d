/*
 * Country services: only the base operations, keyed by an int.
 */
using Models.BasicData;

namespace BLL.BasicData._IAppServices
{
    public interface ICountryAppService : IAppService<CountryDto, int>
    {
    }
}
