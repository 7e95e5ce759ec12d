/*
 * Login record: an integer code, the IP address, login time and type, and the user's description
 * in English and Arabic.
 */
using System;

namespace Logging.DomainModels
{
    public class SecurityLoginLog
    {
        public int SecurityLoginLogCode { get; set; }
        public string Ipaddress { get; set; }
        public DateTime LoginDate { get; set; }
        public string LoginType { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
    }
}
