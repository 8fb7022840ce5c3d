using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.PlatformManagement
{
    /// <summary>
    /// The platform's services as the administration sees them (not stored). A status is below zero when the service
    /// can't be reached, above zero when it runs, zero when it is stopped. The CryptoAPIPassword_* values are the
    /// card's file-store password change.
    /// </summary>
    [NonMapped]
    public class PlatformManagement : Entity<int>
    {
        public static PlatformManagement Instance { get; } = new PlatformManagement();

        public virtual float BatchTaskExecutorStatus { get; set; }
        public virtual bool OdataServiceStatus { get; set; }
        public virtual float RedisServiceStatus { get; set; }
        public virtual string AppVersion => GetType().Assembly.GetName().Version.ToString();
        public virtual string ServerName => Environment.MachineName;
        public virtual string DBServerName { get; set; }
        public virtual string DBName { get; set; }
        public virtual string SchemaName { get; set; }
        public virtual string DBVersion { get; set; }
        public virtual string PathToLuceneSrv { get; set; }
        public virtual bool CryptoAPIPassword_IsCurrentPasswordDefault { get; set; }
        public virtual bool CryptoAPIPassword_IsDefaultPassword { get; set; }
        public virtual string CryptoAPIPassword_OldPassword { get; set; }
        public virtual string CryptoAPIPassword_NewPassword { get; set; }
        public virtual string CryptoAPIPassword_NewPassword2 { get; set; }
    }

    public class PlatformManagementRights : Security.Rights.CrudRights<PlatformManagement>
    {
        public override string NodeName => SR.EntityName_PlatformManagement;
    }
}
