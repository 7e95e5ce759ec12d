/*
 * Entity Framework Core context for the basic-data tables; beyond its sets, its one addition is a
 * save that can record audit rows. SaveChangesAsync(LogDataModel) picks the added, modified and
 * deleted entries and has the AuditingDataRepository turn them into log entries before saving. It
 * hands those entries back to the repository for writing only after the save returns.
 */
using System.Linq;
using System.Threading.Tasks;
using DAL.BasicData.Entities;
using Logging;
using Logging.Model;
using Microsoft.EntityFrameworkCore;

namespace DAL.BasicData
{
    public class BasicDataContext : DbContext
    {
        /// <summary>
        /// Injected along with the options, and used only by the auditing save below.
        /// </summary>
        private readonly AuditingDataRepository _auditingDataRepository;

        public BasicDataContext(DbContextOptions<BasicDataContext> options, AuditingDataRepository auditingDataRepository)
            : base(options)
        {
            _auditingDataRepository = auditingDataRepository;
        }

        public virtual DbSet<Country> Country { get; set; }
        public virtual DbSet<Religion> Religion { get; set; }
        public virtual DbSet<ConditionCategory> ConditionCategory { get; set; }
        public virtual DbSet<Condition> Condition { get; set; }
        public virtual DbSet<JobCategory> JobCategory { get; set; }
        public virtual DbSet<Position> Position { get; set; }
        public virtual DbSet<PositionCondition> PositionCondition { get; set; }
        public virtual DbSet<OrganizationCategory> OrganizationCategory { get; set; }
        public virtual DbSet<OrganizationGroup> OrganizationGroup { get; set; }
        public virtual DbSet<OrganizationStructure> OrganizationStructure { get; set; }
        public virtual DbSet<OrganizationStructureAndGroups> OrganizationStructureAndGroups { get; set; }
        public virtual DbSet<OrgStructureUserPrivilege> OrgStructureUserPrivilege { get; set; }
        public virtual DbSet<OrgStructureUserEmployee> OrgStructureUserEmployee { get; set; }
        public virtual DbSet<Employee> Employee { get; set; }

        // Saves the changes; with auditing enabled, each changed entry also becomes an AuditData row.
        public async Task<int> SaveChangesAsync(LogDataModel logData)
        {
            var entries = ChangeTracker.Entries()
                .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)
                .ToList();
            // A null model, auditing switched off or nothing pending falls back to the plain save,
            // so no audit work is done.
            if (logData == null || !logData.IsAuditingDataEnabled || entries.Count == 0)
                return await SaveChangesAsync();

            // Built before saving, while the entries still carry their Added, Modified or Deleted
            // state and original values, which a successful save resets.
            var logEntries = _auditingDataRepository.GetLogEntries(entries, logData);
            var count = await SaveChangesAsync();
            // Reached only when the save did not throw, so a failed write leaves no audit rows.
            _auditingDataRepository.Log(logEntries);
            // The count comes from the base save: the number of state entries written.
            return count;
        }
    }
}
