/*
 * Serves Condition rows through the generic base. A missing row is reported with a resource
 * message, and each condition's DTO also gets its category.
 */
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;
using Models.BasicData.Resource;

namespace BLL.BasicData.AppServices
{
    public class ConditionAppService : AppService<Condition, ConditionDto, int>, IConditionAppService
    {
        public ConditionAppService(BasicDataContext context) : base(context)
        {
        }

        protected override string NotExist => BasicDataCommonRes.ConditionNotExist;

        protected override ConditionDto ToDto(Condition entity)
        {
            var dto = base.ToDto(entity);
            // The base mapping copies only plain values, so the category is mapped here; a null
            // category gives a null ConditionCategory.
            dto.ConditionCategory = Mapper.Map<ConditionCategoryDto>(entity.ConditionCategory);
            return dto;
        }
    }
}
