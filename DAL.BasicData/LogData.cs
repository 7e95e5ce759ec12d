/*
 * Builds the LogDataModel that BasicDataContext.SaveChangesAsync takes. Its isAuditingDataEnabled
 * flag decides whether that save writes audit rows, and actionBy becomes UserCode.
 */
using Logging.Model;

namespace DAL.BasicData
{
    public static class LogData
    {
        public static LogDataModel CreateLogData(string ipAddress, int actionBy, int menuCode, string winUserName, bool isAuditingDataEnabled)
        {
            return new LogDataModel
            {
                IPAddress = ipAddress,
                UserCode = actionBy,
                MenuCode = menuCode,
                UserNameWin = winUserName,
                IsAuditingDataEnabled = isAuditingDataEnabled
            };
        }
    }
}
