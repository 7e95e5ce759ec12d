/*
 * End-to-end tests of the organization features: categories, groups, structures and user
 * privileges, each run on a fresh Api. Organization() builds shared fixtures: it seeds a position
 * and three employees directly and creates three categories and two groups through the API, so
 * later structure ids and codes count from 1. Structure() shapes one structure request, with the
 * manager as EmployeeCode and the group codes as the OrganizationGroup list. The tests cover tree
 * queries, group links that a save replaces, create and modify audit kept per user, and privilege
 * lists that each post replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.BasicData.Entities;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using SST.ExtensionMethods.Paging;
using Xunit;

namespace API.BasicData.Tests
{
    public class OrganizationTests
    {
        [Fact]
        public async Task CategoriesKeepTheirAuditAndAreQuickSearchedPageByPage()
        {
            using var api = new Api();
            // User 4 creates all three categories, which get codes 1 to 3 in this order.
            var client = api.Client(actionBy: 4);
            foreach (var (name, priority) in new[] { ("Company", 1), ("Department", 2), ("Section", 3) })
                await client.PostAsJsonAsync("/OrganizationCategory", new OrganizationCategoryDto { Name = name, Arabic_Name = "ع" + name, priority = priority }).As<OrganizationCategoryDto>();

            // User 5 renames category 2; the audit must keep 4 as the creator and add 5 as the
            // modifier.
            await api.Client(actionBy: 5).PutAsJsonAsync("/OrganizationCategory/2", new OrganizationCategoryDto { Name = "Dept", Arabic_Name = "قسم" }).As<OrganizationCategoryDto>();
            var department = await client.GetFromJsonAsync<OrganizationCategoryDto>("/OrganizationCategory/2");
            Assert.Equal(("Dept", 4, 5), (department.Name, department.Audit.CreatedBy, department.Audit.ModifiedBy));
            Assert.NotNull(department.Audit.CreationDate);

            async Task<string[]> Search(BasicQuickSearchDto search) =>
                (await client.PostAsJsonAsync("/OrganizationCategory/SearchOrganizationCategory", search).As<List<OrganizationCategoryDto>>()).Select(c => c.Name).ToArray();
            // With IsQuickSearch on, "Sec" matches only Section.
            Assert.Equal(new[] { "Section" }, await Search(new BasicQuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "Sec" }));
            // Without a search, a PageSize of 2 puts Company and Dept on page 1 and Section alone
            // on page 2.
            Assert.Equal(new[] { "Company", "Dept" }, await Search(new BasicQuickSearchDto { PagingRequest = new PagingRequest { PageNumber = 1, PageSize = 2 } }));
            Assert.Equal(new[] { "Section" }, await Search(new BasicQuickSearchDto { PagingRequest = new PagingRequest { PageNumber = 2, PageSize = 2 } }));
            // With IsQuickSearch off, the search text is ignored, and with no paging asked for,
            // all three categories come back.
            Assert.Equal(3, (await Search(new BasicQuickSearchDto { SrchQuickSearch = "Sec" })).Length);

            await client.DeleteAsync("/OrganizationCategory/2").As<HttpStatusCode>();
            // Two categories remain after code 2 is deleted.
            Assert.Equal(2, (await client.GetFromJsonAsync<List<OrganizationCategoryDto>>("/OrganizationCategory")).Count);
        }

        [Fact]
        public async Task GroupsNeedRangesAboveZeroAndAreSearchedByArabicName()
        {
            using var api = new Api();
            var client = api.Client();
            // Zero and a negative number are both out of range, so each gets its own error under
            // its property name.
            var response = await client.PostAsJsonAsync("/OrganizationGroup", new OrganizationGroupDto { Name = "G", Arabic_Name = "م", RangeFrom = 0, RangeTo = -1 });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            var errors = (await response.Content.ReadFromJsonAsync<ValidationProblemDetails>()).Errors;
            Assert.Contains("Range from must be greater than zero", errors["RangeFrom"]);
            Assert.Contains("Range to must be greater than zero", errors["RangeTo"]);

            await client.PostAsJsonAsync("/OrganizationGroup", new OrganizationGroupDto { Name = "North", Arabic_Name = "شمال", RangeFrom = 1, RangeTo = 9 }).As<OrganizationGroupDto>();
            await client.PostAsJsonAsync("/OrganizationGroup", new OrganizationGroupDto { Name = "South", Arabic_Name = "جنوب", RangeFrom = 1, RangeTo = 9 }).As<OrganizationGroupDto>();
            // Matches part of an Arabic name: only South, the second group, with code 2.
            var found = await client.PostAsJsonAsync("/OrganizationGroup/SearchOrganizationGroup", new BasicQuickSearchDto { IsQuickSearch = true, SrchQuickSearch = "جنو" }).As<List<OrganizationGroupDto>>();
            Assert.Equal(2, found.Single().OrganizationGroupCode);
        }

        private static OrganizationStructureDto Structure(string name, int? parentId, int categoryCode, int managerCode, params int[] groups) =>
            new OrganizationStructureDto { Name = name, Arabic_Name = "ع" + name, ParentId = parentId, OrganizationCategoryCode = categoryCode, EmployeeCode = managerCode, OrganizationGroup = groups.ToList() };

        private static async Task<Api> Organization()
        {
            var api = new Api();
            // The employees point at structure ids 2 and 3 before any structure exists. In the
            // tree test those ids become A and B, so Ali and Sara sit in A and Omar in B.
            api.Seed(new JobCategory { JobCategoryCode = 1, Name = "Engineering" },
                new Position { PositionCode = "P1", Name = "Engineer", Arabic_Name = "مهندس", JobCategoryCode = 1 },
                new Employee { EmployeeCode = 10, Name = "Ali", Arabic_Name = "علي", HiringDate = new DateTime(2020, 1, 5), PositionCode = "P1", OrganizationStructureId = 2, CountryCode = 1 },
                new Employee { EmployeeCode = 11, Name = "Sara", Arabic_Name = "سارة", OrganizationStructureId = 2, CountryCode = 2 },
                new Employee { EmployeeCode = 12, Name = "Omar", Arabic_Name = "عمر", OrganizationStructureId = 3, CountryCode = 1 });
            var client = api.Client();
            // Priorities 1, 3 and 2 give code 1 to Company, 2 to Department and 3 to Unit, so by
            // priority it is Unit, not Department, that follows Company.
            foreach (var (name, priority, color) in new[] { ("Company", 1, "red"), ("Department", 3, "blue"), ("Unit", 2, "green") })
                await client.PostAsJsonAsync("/OrganizationCategory", new OrganizationCategoryDto { Name = name, Arabic_Name = name, priority = priority, Color = color, FontSize = 12 }).As<OrganizationCategoryDto>();
            // Groups G1 and G2 get codes 1 and 2.
            await client.PostAsJsonAsync("/OrganizationGroup", new OrganizationGroupDto { Name = "G1", Arabic_Name = "م1", RangeFrom = 1, RangeTo = 9 }).As<OrganizationGroupDto>();
            await client.PostAsJsonAsync("/OrganizationGroup", new OrganizationGroupDto { Name = "G2", Arabic_Name = "م2", RangeFrom = 1, RangeTo = 9 }).As<OrganizationGroupDto>();
            return api;
        }

        [Fact]
        public async Task StructuresReplaceTheirGroupLinksOnSave()
        {
            using var api = await Organization();
            var client = api.Client(actionBy: 4);
            // Root is the first structure, with id 1, managed by employee 10 and linked to both
            // groups.
            var root = await client.PostAsJsonAsync("/OrganizationStructure", Structure("Root", null, 1, 10, 1, 2)).As<OrganizationStructureDto>();
            Assert.Equal(1, root.OrganizationStructureId);
            var saved = await client.GetFromJsonAsync<OrganizationStructureDto>("/OrganizationStructure/1");
            Assert.Equal(new[] { 1, 2 }, saved.OrganizationGroup);
            // Every link carries the structure id and the structure's manager as its ManagerCode.
            Assert.All(saved.OrganizationStructureAndGroups, g => Assert.Equal((1, 10), (g.OrganizationStructureId, g.ManagerCode)));

            // The update sends only group 2 and manager 11, so the old links are replaced rather
            // than added to, while the creator stays user 4.
            await api.Client(actionBy: 5).PutAsJsonAsync("/OrganizationStructure/1", Structure("Head", null, 1, 11, 2)).As<OrganizationStructureDto>();
            var updated = (await client.GetFromJsonAsync<List<OrganizationStructureDto>>("/OrganizationStructure")).Single();
            Assert.Equal(("Head", 4, 5), (updated.Name, updated.Audit.CreatedBy, updated.Audit.ModifiedBy));
            Assert.Equal((2, 11), (updated.OrganizationStructureAndGroups.Single().OrganizationGroupCode, updated.OrganizationStructureAndGroups.Single().ManagerCode));

            await client.DeleteAsync("/OrganizationStructure/1").As<HttpStatusCode>();
            // With the structure gone, no structure is listed under group 2.
            Assert.Empty(await client.GetFromJsonAsync<List<OrganizationStructureDto>>("/OrganizationStructure/GetOrganizationStructureWithGroups?groupId=2"));
        }

        [Fact]
        public async Task TheStructureTreeIsWalkedAndChanged()
        {
            using var api = await Organization();
            var client = api.Client();
            // Root gets id 1. A and B become ids 2 and 3 under it, with codes 4 and 7 set by hand.
            // Grand, id 4, sits under A and joins no group.
            await client.PostAsJsonAsync("/OrganizationStructure", Structure("Root", null, 1, 10, 1)).As<OrganizationStructureDto>();
            foreach (var (name, code) in new[] { ("A", 4), ("B", 7) })
            {
                var child = Structure(name, 1, 2, 10, 1);
                child.OrganizationStructureCode = code;
                await client.PostAsJsonAsync("/OrganizationStructure", child).As<OrganizationStructureDto>();
            }
            await client.PostAsJsonAsync("/OrganizationStructure", Structure("Grand", 2, 2, 12)).As<OrganizationStructureDto>();

            // The next code under Root is the highest child code, 7, plus 1.
            Assert.Equal(8, await client.GetFromJsonAsync<int>("/OrganizationStructure/GetNextCodeByParent?parentId=1"));
            // Grand has no children, so its numbering starts at 1.
            Assert.Equal(1, await client.GetFromJsonAsync<int>("/OrganizationStructure/GetNextCodeByParent?parentId=4"));
            // Root's category, Company, has priority 1; the next priority, 2, belongs to Unit.
            Assert.Equal("Unit", (await client.GetFromJsonAsync<OrganizationCategoryDto>("/OrganizationStructure/GetCategoryToNextStructure?organizationStructureId=1")).Name);
            // A's category, Department, has the highest priority, 3, so there is no next category
            // and the answer is 204.
            Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/OrganizationStructure/GetCategoryToNextStructure?organizationStructureId=2")).StatusCode);

            // The chart from A holds A and the structure beneath it, Grand.
            var chart = await client.GetFromJsonAsync<List<OrganizationStructureDto>>("/OrganizationStructure/GetOrganizationStructureChart?organizationStructureId=2");
            Assert.Equal(new[] { "A", "Grand" }, chart.Select(s => s.Name));
            var a = chart[0];
            // A shows its Department colour and font size, and its parent's name, Root.
            Assert.Equal(("blue", 12, "Root"), (a.CategoryBackgroundColor, a.CategoryFontSize, a.OrganizationStructureName));
            // These are manager Ali's details: the hiring date as year-month-day text, the
            // position names from P1, and the section from his own structure, A.
            Assert.Equal(("Ali", "علي", "2020-01-05", "Engineer", "مهندس", "A", "عA"),
                (a.EmployeeName, a.EmployeNameAr, a.HiringDate, a.PositionName, a.PositionNameAr, a.SectionName, a.SectionNameAr));
            // Grand's manager Omar has no position, so PositionName is null, and his section is
            // his own structure B, not Grand.
            Assert.Equal(("Omar", null, "B"), (chart[1].EmployeeName, chart[1].PositionName, chart[1].SectionName));
            // Filtered by group 1, the chart from Root drops Grand, which joined no group.
            var grouped = await client.GetFromJsonAsync<List<OrganizationStructureDto>>("/OrganizationStructure/GetOrganizationStructureChart?organizationStructureId=1&groupId=1");
            Assert.Equal(new[] { "Root", "A", "B" }, grouped.Select(s => s.Name));

            // Moves Grand (id 4) under B (id 3); the parameter named newParentCode is given the id
            // here.
            Assert.True(await client.GetFromJsonAsync<bool>("/OrganizationStructure/ChangeParentOrganizationStructure?organizationStructureId=4&newParentCode=3"));
            Assert.Equal(3, (await client.GetFromJsonAsync<OrganizationStructureDto>("/OrganizationStructure/4")).ParentId);
            var withGroup = await client.GetFromJsonAsync<List<OrganizationStructureDto>>("/OrganizationStructure/GetOrganizationStructureWithGroups?groupId=1");
            // Moving Grand does not add it to group 1.
            Assert.Equal(new[] { "Root", "A", "B" }, withGroup.Select(s => s.Name));
        }

        [Fact]
        public async Task UserPrivilegesReplaceTheUsersStructuresAndEmployees()
        {
            using var api = await Organization();
            var client = api.Client();
            // Builds the request for user 5: the structures to grant, plus employees 10 and 11 of
            // structure 2, with IsSelected set for those listed in selected.
            OrgStructureUserEmployeeDto Privileges(int[] structures, params int[] selected) => new OrgStructureUserEmployeeDto
            {
                SecurityUserCode = 5,
                OrgStructureUserPrivilegeList = structures.Select(s => new OrgStructureUserPrivilegeDto { OrganizationStructureCode = s }).ToList(),
                OrgStructureUserEmployeeList = new[] { 10, 11 }.Select(e => new OrgStructureUserEmployeeDto { EmployeeCode = e, OrganizationStructureCode = 2, IsSelected = selected.Contains(e) }).ToList()
            };
            // Grants structures 2 and 3 and selects only Sara (11).
            await client.PostAsJsonAsync("/OrganizationStructureUserPrivilege", Privileges(new[] { 2, 3 }, 11)).As<OrgStructureUserEmployeeDto>();
            Assert.Equal(new[] { 2, 3 }, await client.GetFromJsonAsync<int[]>("/OrganizationStructureUserPrivilege/GetOrganizationStructureIdz?userId=5"));
            // Lists every employee of the requested structures, each with its own structure code
            // and with IsSelected taken from the saved selection.
            var employees = await client.GetFromJsonAsync<List<OrgStructureUserEmployeeDto>>("/OrganizationStructureUserPrivilege/GetOrganizationStructureUserEmployees?userId=5&organizationStructureIdz=2,3");
            Assert.Equal(new[] { "Ali False 2", "Sara True 2", "Omar False 3" }, employees.Select(e => $"{e.EmployeeName} {e.IsSelected} {e.OrganizationStructureCode}"));
            // Adding country=1 keeps only Ali and Omar, whose CountryCode is 1.
            var ofCountry = await client.GetFromJsonAsync<List<OrgStructureUserEmployeeDto>>("/OrganizationStructureUserPrivilege/GetOrganizationStructureUserEmployees?userId=5&organizationStructureIdz=2,3&country=1");
            Assert.Equal(new[] { "Ali", "Omar" }, ofCountry.Select(e => e.EmployeeName));

            // A second post for the same user replaces the earlier structures and selections
            // rather than adding to them.
            await client.PostAsJsonAsync("/OrganizationStructureUserPrivilege", Privileges(new[] { 3 })).As<OrgStructureUserEmployeeDto>();
            Assert.Equal(new[] { 3 }, await client.GetFromJsonAsync<int[]>("/OrganizationStructureUserPrivilege/GetOrganizationStructureIdz?userId=5"));
            employees = await client.GetFromJsonAsync<List<OrgStructureUserEmployeeDto>>("/OrganizationStructureUserPrivilege/GetOrganizationStructureUserEmployees?userId=5&organizationStructureIdz=2");
            // Sara's earlier selection is gone after the replacement.
            Assert.DoesNotContain(employees, e => e.IsSelected);
        }
    }
}
