/*
 * Manages which conditions each position requires, as one PositionCondition row per position and
 * condition with an IsMandatory flag. Reads come through the generic base, whose ToDto is extended
 * with the condition. Save applies a screen of rows limited to some condition categories, and
 * other methods list a position's categories or build that screen with one row per condition.
 * GetAllConditionCategoryByPositionCode passes its result on to IConditionCategoryAppService.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Microsoft.EntityFrameworkCore;
using Models.BasicData;
using Models.BasicData.Resource;

namespace BLL.BasicData.AppServices
{
    public class PositionConditionAppService : AppService<PositionCondition, PositionConditionDto, int>, IPositionConditionAppService
    {
        private readonly IConditionCategoryAppService _conditionCategoryAppService;

        public PositionConditionAppService(BasicDataContext context, IConditionCategoryAppService conditionCategoryAppService) : base(context)
        {
            _conditionCategoryAppService = conditionCategoryAppService;
        }

        protected override string NotExist => BasicDataCommonRes.PositionConditionNotExist;

        protected override PositionConditionDto ToDto(PositionCondition entity)
        {
            var dto = base.ToDto(entity);
            dto.Condition = Mapper.Map<ConditionDto>(entity.Condition);
            return dto;
        }

        // Within the categories, the selected rows are added (or their IsMandatory updated) and the position's
        // other conditions removed; 2 when every selected row saved, 1 when some did, 0 when none did.
        public async Task<int> Save(List<PositionConditionDto> lstPositionCondition, List<int> conditionCategoryIdz)
        {
            // Only rows in the given categories are touched: conditions of other categories stay
            // even when they are absent from the list.
            var selected = lstPositionCondition.Where(r => r.IsSelected).ToList();
            // Positions are taken from every row, selected or not, so a position whose rows are
            // all unselected loses all its conditions in these categories.
            foreach (var positionCode in lstPositionCondition.Select(r => r.PositionCode).Distinct())
            {
                var kept = selected.Where(r => r.PositionCode == positionCode).Select(r => r.ConditionCode).ToList();
                _context.RemoveRange(_context.PositionCondition.Where(p => p.PositionCode == positionCode
                    && conditionCategoryIdz.Contains(p.Condition.ConditioncategoryCode) && !kept.Contains(p.ConditionCode)));
            }
            // The deletions are saved first, so the per-row saves below start from the remaining
            // rows.
            await _context.SaveChangesAsync(LogData);

            var failed = 0;
            foreach (var row in selected)
            {
                try
                {
                    // Each selected row is looked up by position and condition, added when missing
                    // and otherwise changed only in IsMandatory. It is saved alone, so one failure
                    // does not undo the others.
                    var entity = await _context.PositionCondition.FirstOrDefaultAsync(p => p.PositionCode == row.PositionCode && p.ConditionCode == row.ConditionCode);
                    if (entity == null)
                        _context.Add(entity = new PositionCondition { PositionCode = row.PositionCode, ConditionCode = row.ConditionCode });
                    entity.IsMandatory = row.IsMandatory;
                    await _context.SaveChangesAsync(LogData);
                    // The key of a newly added row goes back into the caller's list.
                    row.PositionConditionCode = entity.PositionConditionCode;
                }
                catch (DbUpdateException)
                {
                    // Clearing the tracker drops the failed change so that the next row's save
                    // does not send it again; it also detaches every other tracked entity.
                    _context.ChangeTracker.Clear();
                    failed++;
                }
            }
            // With 4 selected rows, 0 failures give 2, 1 failure gives 1 and 4 failures give 0.
            // With no selected rows, failed stays 0, so the result is 2.
            return failed == 0 ? 2 : failed < selected.Count ? 1 : 0;
        }

        public async Task<List<int>> GetConditionCategoryForPosition(string positionCode)
        {
            // Each category appears once, even when the position has several conditions in it.
            return await _context.PositionCondition.Where(p => p.PositionCode == positionCode)
                .Select(p => p.Condition.ConditioncategoryCode).Distinct().ToListAsync();
        }

        // One row a condition of the categories, selected when the position has it.
        public async Task<List<PositionConditionDto>> GetPositionConditionToPosition(string positionCode, List<int> conditionCategoryIdz)
        {
            // Conditions the position lacks come back unselected, not mandatory and with a null
            // PositionConditionCode.
            var conditions = await _context.Condition.Where(c => conditionCategoryIdz.Contains(c.ConditioncategoryCode)).ToListAsync();
            var positionConditions = await _context.PositionCondition.Where(p => p.PositionCode == positionCode).ToListAsync();
            return conditions.Select(c =>
            {
                var positionCondition = positionConditions.FirstOrDefault(p => p.ConditionCode == c.ConditionCode);
                return new PositionConditionDto
                {
                    PositionConditionCode = positionCondition?.PositionConditionCode,
                    PositionCode = positionCode,
                    ConditionCode = c.ConditionCode,
                    IsMandatory = positionCondition?.IsMandatory ?? false,
                    IsSelected = positionCondition != null,
                    Condition = Mapper.Map<ConditionDto>(c)
                };
            }).ToList();
        }

        public async Task<List<ConditionCategoryDto>> GetAllConditionCategoryByPositionCode(string positionCode)
        {
            return await _conditionCategoryAppService.GetByConditionCategoryIdz(await GetConditionCategoryForPosition(positionCode));
        }
    }
}
