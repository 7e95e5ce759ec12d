/*
 * One saved audit row per changed entity, filled by AuditingDataRepository.Log from an
 * AuditDataModel, which also sets AuditId to a new Guid.
 */
using System;

namespace Logging.DomainModels
{
    public class AuditData
    {
        public Guid AuditId { get; set; }
        /// <summary>
        /// C, U or D, as produced by GetAuditType.
        /// </summary>
        public string AuditType { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// Brace-wrapped "name":"value" text built from the entity's values. It is null on the side
        /// that an insert or a delete does not have.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime TimeAccessed { get; set; }
        public int UserCode { get; set; }
        public string EntityId { get; set; }
        public string Remarks { get; set; }
        public string MasterEntityId { get; set; }
        public string MasterTableName { get; set; }
        public int? MenuCode { get; set; }
        public string RemarksAr { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string Ipaddress { get; set; }
        public string UserNameWin { get; set; }
    }
}
