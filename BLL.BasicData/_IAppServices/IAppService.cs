/*
 * Contracts shared by the app services: LogData, which they pass to every SaveChangesAsync, and
 * reading, saving and removing by key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Logging.Model;

namespace BLL.BasicData._IAppServices
{
    public interface IAppService
    {
        LogDataModel LogData { get; set; }
    }

    public interface IAppService<TDto, TKey> : IAppService
    {
        Task<List<TDto>> GetAll();
        Task<TDto> GetById(TKey id);
        Task<bool> Save(TDto value, TKey id = default);
        Task Remove(TKey id);
    }
}
