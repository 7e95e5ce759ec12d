/*
 * Unit tests of AuditingDataRepository that run without the web host, on an in-memory SQLite
 * connection string. One test checks that CopyObject fills its ref target for a class and for a
 * value tuple. The other checks that an added entry with a Guid key is logged with that Guid as
 * its EntityId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logging;
using Logging.DomainModels;
using Logging.Model;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Xunit;

namespace API.BasicData.Tests
{
    public class AuditingTests
    {
        private const string Database = "Data Source=:memory:";

        [Fact]
        public void CopyObjectCopiesAutoPropertiesAndValueTypes()
        {
            var repository = new AuditingDataRepository(Database);
            var copy = new AuditData();
            repository.CopyObject(new AuditData { TableName = "dbo.Country", UserCode = 7 }, ref copy);
            Assert.Equal(("dbo.Country", 7), (copy.TableName, copy.UserCode));

            var pair = (0, "");
            repository.CopyObject((1, "one"), ref pair);
            Assert.Equal((1, "one"), pair);
        }

        [Fact]
        public void AnEntryWithAGuidKeyIsAuditedUnderIt()
        {
            using var context = new LogContext(Database);
            var entry = context.Add(new AuditData { AuditId = Guid.NewGuid(), TableName = "dbo.Country" });
            // A default LogDataModel is enough here; the context is never saved, and the entry is
            // only tracked as Added.
            var logEntries = new AuditingDataRepository(Database).GetLogEntries(new List<EntityEntry> { entry }, new LogDataModel());
            Assert.Equal(entry.Entity.AuditId.ToString(), logEntries.Single().EntityId);
        }
    }
}
