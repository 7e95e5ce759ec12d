/*
 * Entity Framework Core context for the audit database; AuditingDataRepository uses it to write
 * AuditData rows. It is built either from an explicit connection string or from ready options.
 * When neither supplies a provider, OnConfiguring builds a SQL Server connection from the
 * ServerName and Database app settings. OnModelCreating maps keys, column names, lengths and types
 * for five audit tables.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global;
using Logging.DomainModels;

namespace Logging
{
    public class LogContext : DbContext
    {
        /// <summary>
        /// Read from app settings every time the context is constructed, even when a connection
        /// string or options are supplied; a missing key yields null.
        /// </summary>
        private string ServerName = ConfigurationManager.AppSettings["ServerName"];
        private string dbName = ConfigurationManager.AppSettings["Database"];

        /// <summary>
        /// Stays empty unless the string constructor sets it; OnConfiguring checks it first.
        /// </summary>
        private string LoggingConnectionString = "";

        /// <summary>
        /// Used by AuditingDataRepository. The string is not applied here but later, in
        /// OnConfiguring.
        /// </summary>
        public LogContext(string connectionString)
        {
            LoggingConnectionString = connectionString;
        }

        /// <summary>
        /// Options that already name a database provider leave OnConfiguring with nothing to do.
        /// </summary>
        public LogContext(DbContextOptions<LogContext> options)
            : base(options)
        {
        }

        public virtual DbSet<AuditAction> AuditAction { get; set; }
        public virtual DbSet<AuditData> AuditData { get; set; }
        public virtual DbSet<ForeignerAuditAction> ForeignerAuditAction { get; set; }
        public virtual DbSet<MigrationHistory> MigrationHistory { get; set; }
        public virtual DbSet<SecurityLoginLog> SecurityLoginLog { get; set; }



        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Fills in a provider only when none came from the options.
            if (!optionsBuilder.IsConfigured)
            {
                // A null or empty string falls through to the app-settings route.
                if (!string.IsNullOrEmpty(LoggingConnectionString))
                {
                    optionsBuilder.UseSqlServer(LoggingConnectionString);

                }

                else
                {
                    optionsBuilder
                                .UseSqlServer(ConnectionStringData.GetConnectionString(null, ServerName, dbName));



                }
            }
        }

        /// <summary>
        /// The Guid keys below are never generated by the database, so each row needs AuditId set
        /// before saving, as Log does with Guid.NewGuid. The maximum lengths set the column sizes,
        /// and saving a longer string fails.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AuditAction>(entity =>
            {
                entity.HasKey(e => e.AuditId)
                    .HasName("PK_Audit");

                entity.Property(e => e.AuditId)
                    .HasColumnName("AuditID")
                    .ValueGeneratedNever();

                entity.Property(e => e.AreaAccessed)
                    .IsRequired()
                    .HasMaxLength(250);

                entity.Property(e => e.HttpMethod)
                    .HasMaxLength(20);

                entity.Property(e => e.Ipaddress)
                    .HasColumnName("IPAddress")
                    .HasMaxLength(250);

                entity.Property(e => e.MenuDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.MenuDescriptionAr)
                    .HasMaxLength(150);

                // The SQL Server datetime type keeps less precision than DateTime, so stored times
                // are rounded.
                entity.Property(e => e.TimeAccessed)
                    .HasColumnType("datetime");

                entity.Property(e => e.UserDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.UserDescriptionAr)
                    .HasMaxLength(150);

                entity.Property(e => e.UserNameWin)
                    .HasMaxLength(50);
            });

            modelBuilder.Entity<AuditData>(entity =>
            {
                entity.HasKey(e => e.AuditId);

                entity.Property(e => e.AuditId)
                    .HasColumnName("AuditID")
                    .ValueGeneratedNever();

                // Holds the one letter from GetAuditType; the column is non-Unicode with a fixed
                // length of one, so each of C, U and D fits exactly.
                entity.Property(e => e.AuditType)
                    .IsRequired()
                    .HasMaxLength(1)
                    .IsUnicode(false)
                    .IsFixedLength();

                // Required and at most 100 characters, so the text from GetPrimaryKeyValue must
                // fit.
                entity.Property(e => e.EntityId)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.Ipaddress)
                    .HasColumnName("IPAddress")
                    .HasMaxLength(250);

                // Master fields allow null; GetLogEntries writes an empty string when there is no
                // master.
                entity.Property(e => e.MasterEntityId)
                    .HasMaxLength(100);

                entity.Property(e => e.MasterTableName)
                    .HasMaxLength(150);

                entity.Property(e => e.MenuDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.MenuDescriptionAr)
                    .HasMaxLength(150);

                // Required only means not null, so the empty name that GetTableName returns for
                // CreateModify or Creation bases is still accepted.
                entity.Property(e => e.TableName)
                    .IsRequired()
                    .HasMaxLength(150);

                // Receives DateTime.UtcNow values from GetLogEntries, rounded to datetime
                // precision.
                entity.Property(e => e.TimeAccessed)
                    .HasColumnType("datetime");

                entity.Property(e => e.UserDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.UserDescriptionAr)
                    .HasMaxLength(150);

                entity.Property(e => e.UserNameWin)
                    .HasMaxLength(50);
            });

            // Uses the same Guid key, AuditID column and AreaAccessed rule as AuditAction, under
            // its own key name.
            modelBuilder.Entity<ForeignerAuditAction>(entity =>
            {
                entity.HasKey(e => e.AuditId)
                    .HasName("PK_ForeignerAudit");

                entity.Property(e => e.AuditId)
                    .HasColumnName("AuditID")
                    .ValueGeneratedNever();

                entity.Property(e => e.AreaAccessed)
                    .IsRequired()
                    .HasMaxLength(250);

                entity.Property(e => e.HttpMethod)
                    .HasMaxLength(20);

                entity.Property(e => e.Ipaddress)
                    .HasColumnName("IPAddress")
                    .HasMaxLength(250);

                entity.Property(e => e.TimeAccessed)
                    .HasColumnType("datetime");

                entity.Property(e => e.UserDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.UserDescriptionAr)
                    .HasMaxLength(150);
            });

            modelBuilder.Entity<MigrationHistory>(entity =>
            {
                // Composite key of MigrationId and ContextKey, mapped to the __MigrationHistory
                // table rather than the name taken from the DbSet.
                entity.HasKey(e => new { e.MigrationId, e.ContextKey })
                    .HasName("PK_dbo.__MigrationHistory");

                entity.ToTable("__MigrationHistory");

                entity.Property(e => e.MigrationId).HasMaxLength(150);

                entity.Property(e => e.ContextKey).HasMaxLength(300);

                entity.Property(e => e.Model)
                    .IsRequired();

                entity.Property(e => e.ProductVersion)
                    .IsRequired()
                    .HasMaxLength(32);
            });

            modelBuilder.Entity<SecurityLoginLog>(entity =>
            {
                // Unlike the audit tables, this key is not marked ValueGeneratedNever, so EF Core
                // conventions decide whether the database generates it.
                entity.HasKey(e => e.SecurityLoginLogCode);

                entity.Property(e => e.Ipaddress)
                    .HasColumnName("IPAddress")
                    .HasMaxLength(250);

                entity.Property(e => e.LoginDate)
                    .HasColumnType("datetime");

                entity.Property(e => e.LoginType)
                    .HasMaxLength(50);

                entity.Property(e => e.UserDescription)
                    .HasMaxLength(150);

                entity.Property(e => e.UserDescriptionAr)
                    .HasMaxLength(150);
            });



        }
    }
}
