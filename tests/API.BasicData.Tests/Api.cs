/*
 * Test host that runs the API's Startup in memory and points both of its connection strings at
 * SQLite files in a temporary folder of its own. Tests get clients that send the actionBy and
 * AuditingDataEnabled headers, seed rows directly through BasicDataContext, and read the logging
 * database's AuditData table. Disposing stops the host, drops pooled connections and deletes the
 * folder. The Http extensions turn a pending response into its JSON body, its text or its problem
 * title, and fail the test on an unexpected status.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DAL.BasicData;
using Logging;
using Logging.DomainModels;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace API.BasicData.Tests
{
    // The API as its start builds it, on database files of its own.
    public class Api : WebApplicationFactory<Startup>
    {
        /// <summary>
        /// Created once per factory, so each test that builds its own Api gets fresh databases.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        private string Database(string name) => $"Data Source={Path.Combine(_folder, name)}.db";

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Added after the app's own sources, these values override the two connection strings,
            // so the API opens the test files.
            builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:BasicData"] = Database("BasicData"),
                ["ConnectionStrings:Logging"] = Database("Logging")
            }));
        }

        public HttpClient Client(int actionBy = 1, bool auditing = false)
        {
            var client = CreateClient();
            // The tests rely on these headers: actionBy 7 with auditing set to true gives audit
            // rows whose UserCode is 7.
            client.DefaultRequestHeaders.Add("actionBy", actionBy.ToString());
            client.DefaultRequestHeaders.Add("AuditingDataEnabled", auditing.ToString());
            return client;
        }

        // Adds rows to the tables that the rest of the HR system fills.
        public void Seed(params object[] rows)
        {
            using var scope = Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<BasicDataContext>();
            context.AddRange(rows);
            // Uses the plain SaveChanges, not the auditing overload, so seeded rows never reach
            // the audit table.
            context.SaveChanges();
        }

        public List<AuditData> AuditRows()
        {
            // A new LogContext on the same file reads what the API wrote, ordered by time so the
            // rows follow the order of the requests.
            using var context = new LogContext(Database("Logging"));
            return context.AuditData.OrderBy(a => a.TimeAccessed).ToList();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Pooled SQLite connections keep the files open; clearing them after the host has
            // stopped lets the folder be deleted.
            SqliteConnection.ClearAllPools();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }
    }

    public static class Http
    {
        public static async Task<T> As<T>(this Task<HttpResponseMessage> request)
        {
            var response = await request;
            // On failure, the response body becomes the assertion message.
            Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
            return await response.Content.ReadFromJsonAsync<T>();
        }

        public static async Task<string> Text(this Task<HttpResponseMessage> request)
        {
            var response = await request;
            Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
            return await response.Content.ReadAsStringAsync();
        }

        // The title of the problem that the controller answers a failure with.
        public static async Task<string> Problem(this Task<HttpResponseMessage> request)
        {
            var response = await request;
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            var problem = await response.Content.ReadFromJsonAsync<ProblemDetails>();
            // nothing of the code behind it: no source, stack trace or exception text
            Assert.Equal((null, null), (problem.Detail, problem.Instance));
            Assert.DoesNotContain("   at ", problem.Type);
            return problem.Title;
        }
    }
}
