/*
 * Manages organization structures, a tree in which each row's ParentId holds its parent's
 * OrganizationStructureId, together with their links to organization groups. Reads and writes go
 * through the generic base. ToDto and Fill are overridden so that a DTO carries its group codes as
 * a plain list and a save rewrites the link rows from that list. The remaining methods move a
 * structure to another parent, give the next code under a parent, find the next category by
 * priority, and build the chart and group views.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BLL.BasicData._IAppServices;
using DAL.BasicData;
using DAL.BasicData.Entities;
using Microsoft.EntityFrameworkCore;
using Models.BasicData;

namespace BLL.BasicData.AppServices
{
    public class OrganizationStructureAppService : AppService<OrganizationStructure, OrganizationStructureDto, int>, IOrganizationStructureAppService
    {
        public OrganizationStructureAppService(BasicDataContext context) : base(context)
        {
        }

        protected override OrganizationStructureDto ToDto(OrganizationStructure entity)
        {
            var dto = base.ToDto(entity);
            // Needs the links loaded, as the base's Query and GetById do; each link becomes both a
            // full DTO and a plain group code.
            dto.OrganizationStructureAndGroups = entity.OrganizationStructureAndGroups.Select(Mapper.Map<OrganizationStructureAndGroupsDto>).ToList();
            dto.OrganizationGroup = entity.OrganizationStructureAndGroups.Select(g => g.OrganizationGroupCode).ToList();
            return dto;
        }

        // The structure's group links are replaced by one a code in OrganizationGroup, managed by its manager.
        protected override void Fill(OrganizationStructure entity, OrganizationStructureDto value)
        {
            base.Fill(entity, value);
            // The existing link rows are marked for deletion and the new list takes their place,
            // and both are written by the base Save's single SaveChangesAsync. Groups [3, 5] with
            // EmployeeCode 12 give two links, each with ManagerCode 12, and a null
            // OrganizationGroup leaves no links.
            _context.RemoveRange(_context.OrganizationStructureAndGroups.Where(g => g.OrganizationStructureId == entity.OrganizationStructureId));
            entity.OrganizationStructureAndGroups = (value.OrganizationGroup ?? new List<int>())
                .Select(code => new OrganizationStructureAndGroups { OrganizationGroupCode = code, ManagerCode = value.EmployeeCode })
                .ToList();
        }

        public async Task<bool> ChangeParentOrganizationStructure(int organizationStructureId, int newParentCode)
        {
            (await Find(organizationStructureId)).ParentId = newParentCode;
            // Only ParentId changes; an unknown id throws from Find before anything is saved.
            await _context.SaveChangesAsync(LogData);
            return true;
        }

        public async Task<int> GetNextCodeByParent(int parentId)
        {
            // Codes are compared only among the parent's children. Children coded 1, 2 and 4 give
            // 5, and with no children the null maximum becomes 0, which gives 1.
            return (await _context.OrganizationStructure.Where(s => s.ParentId == parentId)
                .MaxAsync(s => (int?)s.OrganizationStructureCode) ?? 0) + 1;
        }

        // The category of the next higher priority after the structure's own category's.
        public async Task<OrganizationCategoryDto> GetCategoryToNextStructure(int organizationStructureId)
        {
            // An unknown id gives a null priority, which no category's priority exceeds, so the
            // result is null.
            var priority = await _context.OrganizationStructure.Where(s => s.OrganizationStructureId == organizationStructureId)
                .Select(s => (int?)s.OrganizationCategory.priority).FirstOrDefaultAsync();
            // With category priorities 1, 2 and 3 and a structure whose category has 1, the
            // category with 2 is returned; from 3 there is none, and Map gives null.
            return Mapper.Map<OrganizationCategoryDto>(await _context.OrganizationCategory.Where(c => c.priority > priority)
                .OrderBy(c => c.priority).FirstOrDefaultAsync());
        }

        // The structure and all below it (with groupId, only those linked to that group), each with its
        // category's looks, its parent's name and its manager's data.
        public async Task<List<OrganizationStructureDto>> GetOrganizationStructureChart(int organizationStructureId, int? groupId)
        {
            // Every structure is loaded once with its related rows, and the tree is then walked in
            // memory.
            var structures = await Query.ToListAsync();
            var chart = new List<OrganizationStructure>();
            var level = structures.Where(s => s.OrganizationStructureId == organizationStructureId).ToList();
            while (level.Any())
            {
                chart.AddRange(level);
                // Each pass takes the children of the previous level: the start, then its
                // children, then theirs, until a level has none. An id with no row gives an empty
                // chart.
                level = structures.Where(s => level.Any(parent => parent.OrganizationStructureId == s.ParentId)).ToList();
            }
            if (groupId != null)
                chart = chart.Where(s => s.OrganizationStructureAndGroups.Any(g => g.OrganizationGroupCode == groupId)).ToList();

            // Managers and their positions are fetched in two queries for the whole chart, not one
            // per structure.
            var managerCodes = chart.Select(s => s.EmployeeCode).ToList();
            var managers = await _context.Employee.Where(e => managerCodes.Contains(e.EmployeeCode)).ToListAsync();
            var positionCodes = managers.Select(e => e.PositionCode).ToList();
            var positions = await _context.Position.Where(p => positionCodes.Contains(p.PositionCode)).ToListAsync();
            return chart.Select(s =>
            {
                var dto = ToDto(s);
                // A structure without a category gets null colors and 0 for the font size and view
                // flag.
                dto.CategoryBackgroundColor = s.OrganizationCategory?.Color;
                dto.CategoryFontColor = s.OrganizationCategory?.FontColor;
                dto.CategoryFontSize = s.OrganizationCategory?.FontSize ?? 0;
                dto.ViewInOrgChart = s.OrganizationCategory?.ViewInOrgChart ?? 0;
                // This holds the parent's name, null for a root, while SectionName below holds the
                // name of the structure the manager works in, which may be a different one.
                dto.OrganizationStructureName = s.Parent?.Name;
                var manager = managers.FirstOrDefault(e => e.EmployeeCode == s.EmployeeCode);
                if (manager != null)
                {
                    var position = positions.FirstOrDefault(p => p.PositionCode == manager.PositionCode);
                    var section = structures.FirstOrDefault(x => x.OrganizationStructureId == manager.OrganizationStructureId);
                    dto.EmployeeName = manager.Name;
                    dto.EmployeNameAr = manager.Arabic_Name;
                    dto.HiringDate = manager.HiringDate?.ToString("yyyy-MM-dd");
                    dto.PositionName = position?.Name;
                    dto.PositionNameAr = position?.Arabic_Name;
                    dto.SectionName = section?.Name;
                    dto.SectionNameAr = section?.Arabic_Name;
                }
                return dto;
            }).ToList();
        }

        public async Task<List<OrganizationStructureDto>> GetOrganizationStructureWithGroups(int groupId)
        {
            // Only structures with at least one link to the group are returned, with the related
            // rows that the base's Query includes.
            return (await Query.Where(s => s.OrganizationStructureAndGroups.Any(g => g.OrganizationGroupCode == groupId)).ToListAsync())
                .Select(ToDto).ToList();
        }
    }
}
