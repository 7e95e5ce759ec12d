/*
 * Serves positions, keyed by a string code, through the generic base. It adds each position's job
 * category to its DTO and a lookup of positions by job category.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Models.BasicData;
using Models.BasicData.Resource;

namespace BLL.BasicData.AppServices
{
    public class PositionAppService : AppService<Position, PositionDto, string>, IPositionAppService
    {
        public PositionAppService(BasicDataContext context) : base(context)
        {
        }

        protected override string NotExist => BasicDataCommonRes.PositionNotExist;

        protected override PositionDto ToDto(Position entity)
        {
            var dto = base.ToDto(entity);
            // The category is mapped here because the base mapping copies only plain values;
            // JobCategoryName is null when the position has no category.
            dto.JobCategory = Mapper.Map<JobCategoryDto>(entity.JobCategory);
            dto.JobCategoryName = entity.JobCategory?.Name;
            return dto;
        }

        public async Task<List<PositionDto>> GetJobsByCategory(int jobCategoryCode)
        {
            return (await Query.Where(p => p.JobCategoryCode == jobCategoryCode).ToListAsync()).Select(ToDto).ToList();
        }
    }
}
