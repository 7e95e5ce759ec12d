/*
 * Reads per-request client metadata from HTTP request headers and exposes it as properties that
 * derived API controllers pass into audit logging. Each property re-reads its header on every
 * access and falls back to 0, false or an empty string when the header is absent. ActionDate
 * converts the current UTC time into the caller's zone. That zone is found by matching the
 * countryCode header against NodaTime's Windows zone mapping, with the server's local zone used
 * when no code is sent.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using NodaTime.TimeZones;
using System;
using System.Linq;

namespace API.BasicData.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DALTATOControllerBaseController : ControllerBase
    {
        public DateTime ActionDate
        {
            get
            {
                return this.GetClientDateTime(DateTime.UtcNow);
            }
        }
        public Int32 ActionBy
        {
            get
            {
                StringValues header;
                Int32 headerValue = 0;
                if (Request.Headers.TryGetValue("actionBy", out header))
                {
                    // Only the first header value is parsed, because FirstOrDefault stops the lazy
                    // Select after one element. A non-numeric first value makes int.Parse throw
                    // FormatException, and a header with no values gives 0.
                    headerValue = header.Select(int.Parse).FirstOrDefault();
                }
                return headerValue;
            }
        }

        private String CountryCode
        {
            get
            {
                StringValues header;
                String headerValue = String.Empty;

                if (Request.Headers.TryGetValue("countryCode", out header))
                {
                    headerValue = header.FirstOrDefault();
                }

                return headerValue;
            }
        }
        private TimeZoneInfo GetTimeZoneInfo()
        {
            TimeZoneInfo ret = null;
            try
            {
                String winTimeZone = String.Empty;

                // get windows timezone using country code
                if (!String.IsNullOrEmpty(this.CountryCode))
                {
                    // First takes the first mapping entry whose Territory equals the header value.
                    // When none matches it throws InvalidOperationException, which the catch below
                    // wraps.
                    winTimeZone = TzdbDateTimeZoneSource.Default.WindowsMapping.MapZones.First(x => x.Territory == this.CountryCode).WindowsId;
                }

                // The name stays empty only when the countryCode header is missing or empty, so
                // the server's local zone is used.
                if (String.IsNullOrEmpty(winTimeZone))
                {
                    ret = TimeZoneInfo.Local;
                }
                else
                {
                    ret = TimeZoneInfo.FindSystemTimeZoneById(winTimeZone);
                }
            }
            catch (Exception error)
            {
                // Any failure, including an unknown Windows zone id, surfaces as a plain Exception
                // with the original as its InnerException.
                throw new Exception("Get Time Zone Info", error);
            }

            return ret;
        }

        protected DateTime GetClientDateTime(DateTime dateTime)
        {
            TimeZoneInfo timeInfo = this.GetTimeZoneInfo();
            // For a Utc-kind input of 10:00 and a zone at UTC+3 without daylight saving, the
            // result is 13:00. The returned DateTime carries no offset.
            DateTime retDateTime = TimeZoneInfo.ConvertTime(dateTime, timeInfo);
            return retDateTime;
        }
        public String IPAddress
        {
            get
            {
                StringValues header;
                String headerValue = "";
                if (Request.Headers.TryGetValue("ipAddress", out header))
                {
                    headerValue = header.FirstOrDefault();
                }
                return headerValue;
            }
        }
        public String WinUserName
        {
            get
            {
                StringValues header;
                String headerValue = "";
                if (Request.Headers.TryGetValue("winUserName", out header))
                {
                    headerValue = header.FirstOrDefault();
                }
                return headerValue;
            }
        }
        public Int32 MenuCode
        {
            get
            {
                StringValues header;
                Int32 headerValue = 0;
                if (Request.Headers.TryGetValue("_menuCodeSessionName", out header))
                {
                    headerValue = header.Select(int.Parse).FirstOrDefault();
                }
                return headerValue;
            }
        }

        public Boolean IsAuditingDataEnabled
        {
            get
            {
                StringValues header;
                Boolean headerValue = false;
                if (Request.Headers.TryGetValue("AuditingDataEnabled", out header))
                {
                    // bool.Parse accepts only "true" or "false", ignoring case and surrounding
                    // whitespace. Any other first value throws FormatException.
                    headerValue = header.Select(bool.Parse).FirstOrDefault();
                }
                return headerValue;
            }
        }
    }
}
