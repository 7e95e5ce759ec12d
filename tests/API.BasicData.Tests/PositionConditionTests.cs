/*
 * Exercises the PositionCondition HTTP endpoints end to end for one seeded position, P1. Helpers
 * build condition rows, post them with a category list, and flatten read-back rows to "name
 * selected mandatory" strings so each step compares plain arrays. The single test runs in
 * sequence: later saves and reads depend on the links stored by earlier ones, so the assertions
 * must keep their order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.BasicData.Entities;
using Models.BasicData;
using Xunit;

namespace API.BasicData.Tests
{
    public class PositionConditionTests
    {
        /// <summary>
        /// Every row targets P1; mandatory defaults to false, so omitting it tests that a save
        /// clears an earlier mandatory flag.
        /// </summary>
        private static PositionConditionDto Row(int conditionCode, bool isSelected, bool isMandatory = false) =>
            new PositionConditionDto { PositionCode = "P1", ConditionCode = conditionCode, IsSelected = isSelected, IsMandatory = isMandatory };

        /// <summary>
        /// The comma-separated category codes go in the query string and the rows go in the JSON
        /// body; the response body is compared as text.
        /// </summary>
        private static Task<string> Save(HttpClient client, string categories, params PositionConditionDto[] rows) =>
            client.PostAsJsonAsync("/PositionCondition?strConditionCategoryIdz=" + categories, rows).Text();

        /// <summary>
        /// The query suffix is appended after positionCode, so an empty string asks for rows
        /// without a category filter.
        /// </summary>
        private static async Task<string[]> Rows(HttpClient client, string query) =>
            (await client.GetFromJsonAsync<List<PositionConditionDto>>("/PositionCondition/GetPositionCondition?positionCode=P1" + query))
                .Select(r => $"{r.Condition.Name} {r.IsSelected} {r.IsMandatory}").ToArray();

        [Fact]
        public async Task APositionsConditionsAreSelectedWithinTheirCategories()
        {
            using var api = new Api();
            api.Seed(new ConditionCategory { ConditioncategoryCode = 1, Name = "Health" }, new ConditionCategory { ConditioncategoryCode = 2, Name = "Skills" },
                new ConditionCategory { ConditioncategoryCode = 3, Name = "Other" },
                new Condition { ConditionCode = 1, Name = "Fit", ConditioncategoryCode = 1 }, new Condition { ConditionCode = 2, Name = "Sight", ConditioncategoryCode = 1 },
                new Condition { ConditionCode = 3, Name = "Excel", ConditioncategoryCode = 2 }, new Condition { ConditionCode = 4, Name = "English", ConditioncategoryCode = 2 },
                new Position { PositionCode = "P1", Name = "Engineer" });
            var client = api.Client(auditing: true);

            Assert.Equal("Saving Success", await Save(client, "1,2", Row(1, true, true), Row(3, true)));
            // Every condition in categories 1 and 2 is listed, including unsaved ones, which read
            // back as False False.
            Assert.Equal(new[] { "Fit True True", "Sight False False", "Excel True False", "English False False" }, await Rows(client, "&conditionCategoryIdz=1,2"));
            Assert.Equal(new[] { "Health", "Skills" }, (await client.GetFromJsonAsync<List<ConditionCategoryDto>>("/PositionCondition/GetAllConditionCategoryByPositionCode?positionCode=P1")).Select(c => c.Name));

            // Only category 1 is in scope here, so Excel in category 2 should stay selected
            // afterwards.
            Assert.Equal("Saving Success", await Save(client, "1", Row(1, false), Row(2, true, true)));
            // Skip(1) drops the Fit row and checks only that the other three are unchanged or
            // updated.
            Assert.Equal(new[] { "Sight True True", "Excel True False", "English False False" }, (await Rows(client, "&conditionCategoryIdz=1,2")).Skip(1));
            // Condition 99 does not exist, so one row fails while Sight is still re-saved without
            // the mandatory flag.
            Assert.Equal("Saving Success With Error in some rows", await Save(client, "1", Row(2, true), Row(99, true)));
            Assert.Equal("Saving Failed", await Save(client, "3", Row(99, true)));

            // without categories, the position's own categories are used
            Assert.Equal(new[] { "Fit False False", "Sight True False", "Excel True False", "English False False" }, await Rows(client, ""));

            // Only selected links remain stored: Fit was unselected and 99 never existed, leaving
            // Sight and Excel.
            var stored = await client.GetFromJsonAsync<List<PositionConditionDto>>("/PositionCondition");
            Assert.Equal(new[] { 2, 3 }, stored.Select(p => p.ConditionCode).OrderBy(c => c));
            var sight = stored.Single(p => p.ConditionCode == 2);
            Assert.Equal("Sight", (await client.GetFromJsonAsync<PositionConditionDto>($"/PositionCondition/{sight.PositionConditionCode}")).Condition.Name);
            // After deleting Sight's link, reading the same id must return the "not exist" problem
            // message.
            await client.DeleteAsync($"/PositionCondition/{sight.PositionConditionCode}").As<HttpStatusCode>();
            Assert.Equal("PositionCondition not exist", await client.GetAsync($"/PositionCondition/{sight.PositionConditionCode}").Problem());
        }
    }
}
