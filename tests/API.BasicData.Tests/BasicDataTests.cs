/*
 * End-to-end tests of the basic-data controllers, each run on a fresh Api with empty databases.
 * They create, read, update and delete countries, religions, conditions and positions over HTTP.
 * They also check that a missing record answers with a 500 problem titled with the entity name and
 * "not exist". Reference tables the API does not fill, such as job and condition categories, are
 * seeded directly. The last tests cover validation refusals and the audit rows written when the
 * client turns auditing on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.BasicData.Entities;
using Microsoft.AspNetCore.Mvc;
using Models.BasicData;
using Xunit;

namespace API.BasicData.Tests
{
    public class BasicDataTests
    {
        [Fact]
        public async Task StartCreatesBothDatabases()
        {
            using var api = new Api();
            // Both reads fail unless the start created both database files with their tables.
            Assert.Empty(await api.Client().GetFromJsonAsync<List<CountryDto>>("/Country"));
            Assert.Empty(api.AuditRows());
        }

        [Fact]
        public async Task WeatherForecastGivesFiveForecasts()
        {
            using var api = new Api();
            var forecasts = await api.Client().GetFromJsonAsync<List<WeatherForecast>>("/WeatherForecast");
            Assert.Equal(5, forecasts.Count);
            Assert.All(forecasts, f => Assert.NotNull(f.Summary));
        }

        [Fact]
        public async Task CountriesAreAddedListedRenamedAndRemoved()
        {
            using var api = new Api();
            var client = api.Client();
            var egypt = await client.PostAsJsonAsync("/Country", new CountryDto { Name = "Egypt", Arabic_Name = "مصر" }).As<CountryDto>();
            // The first country in an empty table gets code 1, which the later URLs use.
            Assert.Equal(1, egypt.CountryCode);
            Assert.Equal("Egypt", (await client.GetFromJsonAsync<List<CountryDto>>("/Country")).Single().Name);

            await client.PutAsJsonAsync("/Country/1", new CountryDto { Name = "Misr", Arabic_Name = "مصر" }).As<CountryDto>();
            Assert.Equal("Misr", (await client.GetFromJsonAsync<CountryDto>("/Country/1")).Name);

            // The delete answers with a status code in its JSON body, which is read back as
            // HttpStatusCode.
            await client.DeleteAsync("/Country/1").As<HttpStatusCode>();
            Assert.Empty(await client.GetFromJsonAsync<List<CountryDto>>("/Country"));
            // After deletion, the read, update and delete of code 1 each fail with the same
            // problem title.
            Assert.Equal("Country not exist", await client.GetAsync("/Country/1").Problem());
            Assert.Equal("Country not exist", await client.PutAsJsonAsync("/Country/1", egypt).Problem());
            Assert.Equal("Country not exist", await client.DeleteAsync("/Country/1").Problem());
        }

        [Fact]
        public async Task ReligionsGetGeneratedByteCodes()
        {
            using var api = new Api();
            var client = api.Client();
            await client.PostAsJsonAsync("/Religion", new ReligionDto { Name = "Islam", Arabic_Name = "الإسلام" }).As<ReligionDto>();
            var second = await client.PostAsJsonAsync("/Religion", new ReligionDto { Name = "Christianity", Arabic_Name = "المسيحية" }).As<ReligionDto>();
            // Codes are generated by the database: the second religion gets 2, although the client
            // sent none.
            Assert.Equal((byte)2, second.ReligionCode);

            await client.PutAsJsonAsync("/Religion/2", new ReligionDto { Name = "Christian", Arabic_Name = "المسيحية" }).As<ReligionDto>();
            Assert.Equal("Christian", (await client.GetFromJsonAsync<ReligionDto>("/Religion/2")).Name);
            await client.DeleteAsync("/Religion/1").As<HttpStatusCode>();
            // Deleting code 1 leaves code 2 as it was; codes are not renumbered.
            Assert.Equal((byte)2, (await client.GetFromJsonAsync<List<ReligionDto>>("/Religion")).Single().ReligionCode);
            Assert.Equal("Religion not exist", await client.GetAsync("/Religion/1").Problem());
        }

        [Fact]
        public async Task ConditionsCarryTheirCategory()
        {
            using var api = new Api();
            // Seeded with code 1 so that the conditions below can point to it.
            api.Seed(new ConditionCategory { ConditioncategoryCode = 1, Name = "Health", Arabic_Name = "صحة" });
            var client = api.Client();
            await client.PostAsJsonAsync("/Condition", new ConditionDto { Name = "Fit", Arabic_Name = "لائق", ConditioncategoryCode = 1 }).As<ConditionDto>();
            // The list brings each condition's category object with it, not just the category
            // code.
            Assert.Equal("Health", (await client.GetFromJsonAsync<List<ConditionDto>>("/Condition")).Single().ConditionCategory.Name);

            await client.PutAsJsonAsync("/Condition/1", new ConditionDto { Name = "Unfit", Arabic_Name = "غير لائق", ConditioncategoryCode = 1 }).As<ConditionDto>();
            var condition = await client.GetFromJsonAsync<ConditionDto>("/Condition/1");
            Assert.Equal(("Unfit", "Health"), (condition.Name, condition.ConditionCategory.Name));

            // the category table is read only here: a condition of an unknown category is refused
            await client.PostAsJsonAsync("/Condition", new ConditionDto { Name = "Odd", Arabic_Name = "غريب", ConditioncategoryCode = 9 }).Problem();
            await client.DeleteAsync("/Condition/1").As<HttpStatusCode>();
            Assert.Equal("Condition not exist", await client.GetAsync("/Condition/1").Problem());
        }

        [Fact]
        public async Task PositionsAreKeptUnderTheClientsCodeWithTheirJobCategory()
        {
            using var api = new Api();
            // Two categories are seeded, so the filter by category 1 below has something to leave
            // out.
            api.Seed(new JobCategory { JobCategoryCode = 1, Name = "Engineering" }, new JobCategory { JobCategoryCode = 2, Name = "Admin" });
            var client = api.Client();
            // PositionCode comes from the client and becomes the key used in the /Position/P1
            // URLs.
            await client.PostAsJsonAsync("/Position", new PositionDto { PositionCode = "P1", Name = "Engineer", JobCategoryCode = 1, AverageSalary = 10.5, Closed = false }).As<PositionDto>();
            await client.PostAsJsonAsync("/Position", new PositionDto { PositionCode = "P2", Name = "Clerk", JobCategoryCode = 2 }).As<PositionDto>();

            var engineer = await client.GetFromJsonAsync<PositionDto>("/Position/P1");
            // The category name comes back both flattened as JobCategoryName and inside the
            // JobCategory object.
            Assert.Equal((10.5, false, "Engineering", "Engineering"), (engineer.AverageSalary, engineer.Closed, engineer.JobCategoryName, engineer.JobCategory.Name));
            Assert.Equal(new[] { "P1" }, (await client.GetFromJsonAsync<List<PositionDto>>("/Position/GetJobsByCategory?jobCategoryCode=1")).Select(p => p.PositionCode));

            await client.PutAsJsonAsync("/Position/P2", new PositionDto { PositionCode = "P2", Name = "Writer", JobCategoryCode = 2 }).As<PositionDto>();
            Assert.Equal("Writer", (await client.GetFromJsonAsync<PositionDto>("/Position/P2")).Name);
            await client.DeleteAsync("/Position/P2").As<HttpStatusCode>();
            Assert.Equal("Position not exist", await client.GetAsync("/Position/P2").Problem());
        }

        [Fact]
        public async Task InvalidBodiesAreRefusedWithTheResourceText()
        {
            using var api = new Api();
            var client = api.Client();
            // An empty Name fails model validation before anything is stored.
            var response = await client.PostAsJsonAsync("/Country", new CountryDto { Name = "", Arabic_Name = "مصر" });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            var problem = await response.Content.ReadFromJsonAsync<ValidationProblemDetails>();
            // Errors are keyed by property name, and the one for Name carries the validation
            // message text.
            Assert.Equal(new[] { "Name can't be empty" }, problem.Errors["Name"]);
            // The refused request saved nothing.
            Assert.Empty(await client.GetFromJsonAsync<List<CountryDto>>("/Country"));
        }

        [Fact]
        public async Task AuditedWritesLeaveAuditRowsAndOthersNone()
        {
            using var api = new Api();
            api.Seed(new JobCategory { JobCategoryCode = 1, Name = "Engineering" });
            // The default client has auditing off, so this write leaves no audit row.
            await api.Client().PostAsJsonAsync("/Country", new CountryDto { Name = "Egypt", Arabic_Name = "مصر" }).As<CountryDto>();
            Assert.Empty(api.AuditRows());

            // These header values turn auditing on and name user 7 as the one acting.
            var client = api.Client(actionBy: 7, auditing: true);
            await client.PostAsJsonAsync("/Country", new CountryDto { Name = "Oman", Arabic_Name = "عمان" }).As<CountryDto>();
            await client.PostAsJsonAsync("/Religion", new ReligionDto { Name = "Islam", Arabic_Name = "الإسلام" }).As<ReligionDto>();
            await client.PutAsJsonAsync("/Religion/1", new ReligionDto { Name = "Islam2", Arabic_Name = "الإسلام" }).As<ReligionDto>();
            await client.PostAsJsonAsync("/Position", new PositionDto { PositionCode = "P1", Name = "Engineer", JobCategoryCode = 1 }).As<PositionDto>();
            await client.PutAsJsonAsync("/Position/P1", new PositionDto { PositionCode = "P1", Name = "Engineer", JobCategoryCode = 1, AverageSalary = 10.5 }).As<PositionDto>();
            await client.DeleteAsync("/Position/P1").As<HttpStatusCode>();

            var rows = api.AuditRows();
            // There is one row per write, in order, typed C, U or D, with the schema-qualified
            // table name; seeding the job category added no row.
            Assert.Equal(new[] { "C dbo.Country", "C dbo.Religion", "U dbo.Religion", "C dbo.Position", "U dbo.Position", "D dbo.Position" },
                rows.Select(r => $"{r.AuditType} {r.TableName}"));
            Assert.All(rows, r => Assert.Equal(7, r.UserCode));
            // The update row keeps the Religion key 1 and holds only the changed column, as old
            // and new JSON.
            Assert.Equal(("1", "{\"Name\":\"Islam\"}", "{\"Name\":\"Islam2\"}"), (rows[2].EntityId, rows[2].OldValue, rows[2].NewValue));
            // a column first filled is recorded too
            Assert.Equal(("{\"AverageSalary\":\"\"}", "{\"AverageSalary\":\"10.5\"}"), (rows[4].OldValue, rows[4].NewValue));
            // A delete row is keyed by the string key of the removed position.
            Assert.Equal("P1", rows[5].EntityId);
        }
    }
}
