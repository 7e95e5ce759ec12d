/*
 * Carries one audit entry in memory: GetLogEntries fills it from a tracked entity change plus the
 * caller's LogDataModel, and Log copies it field by field into an AuditData row.
 */
using System;

namespace Logging
{
    public class AuditDataModel
    {
        /// <summary>
        /// Log stores this as one letter: Create becomes C, Delete becomes D, and anything else
        /// becomes U.
        /// </summary>
        public AuditTypes AuditType { get; set; }
        /// <summary>
        /// GetLogEntries does not set LogDate, OldEntity or NewEntity, and Log does not read them;
        /// the time that gets saved is TimeAccessed, in UTC.
        /// </summary>
        public DateTime LogDate { get; set; }
        public int UserCode { get; set; }
        public IAuditModel OldEntity { get; set; }
        public IAuditModel NewEntity { get; set; }
        public string Remarks { get; set; }
        public string RemarksAr { get; set; }
        public string UserDescription { get; set; }

        public string UserDescriptionAr { get; set; }

        public string MenuDescription { get; set; }

        public string MenuDescriptionAr { get; set; }

        public int MenuCode { get; set; }

        public string IPAddress { get; set; }

        public string UserNameWin { get; set; }

        public string TableName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }

        public DateTime TimeAccessed { get; set; }
        public string EntityId { get; set; }

        /// <summary>
        /// Holds the first entry's table and key when this entry's table differs from it; otherwise
        /// it is empty.
        /// </summary>
        public string MasterTableName { get; set; }
        public string MasterEntityId { get; set; }


    }
}
