/*
 * Record of one accessed area: a Guid id, the time of access, the IP address, the HTTP method and
 * user descriptions in English and Arabic.
 */
using System;

namespace Logging.DomainModels
{
    public class ForeignerAuditAction
    {
        public Guid AuditId { get; set; }
        public string AreaAccessed { get; set; }
        public DateTime TimeAccessed { get; set; }
        public string Ipaddress { get; set; }
        public string HttpMethod { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
    }
}
