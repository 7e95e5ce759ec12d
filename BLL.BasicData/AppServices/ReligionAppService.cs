/*
 * Serves Religion rows, keyed by a byte, through the generic base, replacing only the error for a
 * missing row with a resource message.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;
using Models.BasicData.Resource;

namespace BLL.BasicData.AppServices
{
    public class ReligionAppService : AppService<Religion, ReligionDto, byte>, IReligionAppServices
    {
        public ReligionAppService(BasicDataContext context) : base(context)
        {
        }

        protected override string NotExist => BasicDataCommonRes.ReligionNotExist;
    }
}
