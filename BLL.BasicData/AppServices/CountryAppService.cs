/*
 * Serves Country rows through the generic base, replacing only the error for a missing row with a
 * resource message.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;
using Models.BasicData.Resource;

namespace BLL.BasicData.AppServices
{
    public class CountryAppService : AppService<Country, CountryDto, int>, ICountryAppService
    {
        public CountryAppService(BasicDataContext context) : base(context)
        {
        }

        protected override string NotExist => BasicDataCommonRes.CountryNotExist;
    }
}
