/*
 * Row of the AuditAction table, keyed by a Guid AuditId that LogContext maps to the AuditID column
 * and never generates. AreaAccessed is required and at most 250 characters. AuditingDataRepository
 * does not write these rows.
 */
using System;

namespace Logging.DomainModels
{
    public class AuditAction
    {
        public Guid AuditId { get; set; }
        public string AreaAccessed { get; set; }
        public DateTime TimeAccessed { get; set; }
        public int UserCode { get; set; }
        public string Ipaddress { get; set; }
        public string HttpMethod { get; set; }
        public string RequestData { get; set; }
        public int? MenuCode { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string UserNameWin { get; set; }
    }
}
