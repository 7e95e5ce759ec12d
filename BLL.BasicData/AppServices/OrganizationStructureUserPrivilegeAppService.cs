/*
 * Keeps which organization structures, and which of their employees, a security user is granted,
 * without using the generic base. Save replaces both sets for one user in a single
 * SaveChangesAsync. GetOrganizationStructureIdz reads the granted structure codes, and
 * GetOrgStructureUserEmployees lists candidate employees with a flag for those already granted.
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
    public class OrganizationStructureUserPrivilegeAppService : AppService, IOrganizationStructureUserPrivilegeAppService
    {
        public OrganizationStructureUserPrivilegeAppService(BasicDataContext context) : base(context)
        {
        }

        // Replaces the security user's structures and selected employees.
        public async Task Save(OrgStructureUserEmployeeDto value)
        {
            var userCode = value.SecurityUserCode;
            // The user's old rows are removed and the new ones added before one SaveChangesAsync,
            // so they are written together; an empty list leaves the user with no rows of that
            // kind.
            _context.RemoveRange(_context.OrgStructureUserPrivilege.Where(p => p.SecurityUserCode == userCode));
            _context.RemoveRange(_context.OrgStructureUserEmployee.Where(e => e.SecurityUserCode == userCode));
            // Each row must carry an Audit, since CreatedBy and CreationDate are read from it.
            _context.AddRange(value.OrgStructureUserPrivilegeList.Select(p => new OrgStructureUserPrivilege
            {
                SecurityUserCode = userCode,
                OrganizationStructureCode = p.OrganizationStructureCode,
                CreatedBy = p.Audit.CreatedBy,
                CreationDate = p.Audit.CreationDate
            }));
            // Only employees marked IsSelected are stored; the others in the list are dropped.
            _context.AddRange(value.OrgStructureUserEmployeeList.Where(e => e.IsSelected).Select(e => new OrgStructureUserEmployee
            {
                SecurityUserCode = userCode,
                EmployeeCode = e.EmployeeCode,
                OrganizationStructureCode = e.OrganizationStructureCode,
                CreatedBy = e.Audit.CreatedBy,
                CreationDate = e.Audit.CreationDate
            }));
            await _context.SaveChangesAsync(LogData);
        }

        public async Task<List<int>> GetOrganizationStructureIdz(int userId)
        {
            return await _context.OrgStructureUserPrivilege.Where(p => p.SecurityUserCode == userId)
                .Select(p => p.OrganizationStructureCode).ToListAsync();
        }

        // The employees working in the structures (of that country when one is given), selected when the user has them.
        public async Task<List<OrgStructureUserEmployeeDto>> GetOrgStructureUserEmployees(int userId, string organizationStructureIdz, string country)
        {
            // The ids come as a comma list such as "4,7,9", and a part that is not a number, as in
            // "4,,9", makes int.Parse throw FormatException. They are made nullable so they can be
            // compared with the nullable OrganizationStructureId.
            var structureIdz = organizationStructureIdz.Split(',').Select(id => (int?)int.Parse(id)).ToList();
            var employees = _context.Employee.Where(e => structureIdz.Contains(e.OrganizationStructureId));
            if (!string.IsNullOrEmpty(country))
            {
                // A non-empty country must be a number, or int.Parse throws.
                var countryCode = int.Parse(country);
                employees = employees.Where(e => e.CountryCode == countryCode);
            }
            // The user's stored selections are read once and used to set IsSelected.
            var selected = await _context.OrgStructureUserEmployee.Where(e => e.SecurityUserCode == userId)
                .Select(e => e.EmployeeCode).ToListAsync();
            return (await employees.ToListAsync()).Select(e => new OrgStructureUserEmployeeDto
            {
                SecurityUserCode = userId,
                EmployeeCode = e.EmployeeCode,
                EmployeeName = e.Name,
                EmployeeNameAr = e.Arabic_Name,
                OrganizationStructureCode = e.OrganizationStructureId ?? 0,
                IsSelected = selected.Contains(e.EmployeeCode)
            }).ToList();
        }
    }
}
