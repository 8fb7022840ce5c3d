using System;
using System.IO;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;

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
        // The database of the connection the site uses: its server, its name, the schema its tables (the version's among them) are in
        // as the database's metadata gives it (as the schema update reads it), and the schema's version (its last migration script).
        public virtual string DBServerName => IocContainer.Get<ISessionHelper>().Connection.DataSource;
        public virtual string DBName => IocContainer.Get<ISessionHelper>().DBName;
        public virtual string SchemaName => new NHibernate.Tool.hbm2ddl.DatabaseMetadata(IocContainer.Get<ISessionHelper>().Connection,
                IocContainer.Get<ISessionHelper>().GetSessionImplementation().Factory.Dialect)
            .GetTableMetadata(EntityMetaDataManager.EntityMetaData(typeof(Settings.AppSettingStore)).TableName, null, null, false)?.Schema;
        public virtual string DBVersion
        {
            get
            {
                // A schema the schema worker made (no migration script run on it): when its metadata was made.
                var version = Settings.DBVersionInfo.Load();
                return version.ScriptVer ?? version.MetadataStamp?.ToString("o", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        public virtual string PathToLuceneSrv { get; set; }
        public virtual bool CryptoAPIPassword_IsCurrentPasswordDefault { get; set; }
        public virtual bool CryptoAPIPassword_IsDefaultPassword { get; set; }
        public virtual string CryptoAPIPassword_OldPassword { get; set; }
        public virtual string CryptoAPIPassword_NewPassword { get; set; }
        public virtual string CryptoAPIPassword_NewPassword2 { get; set; }

        /// <summary>Imports the initial data of an Excel workbook (a sheet an entity, a row a new one); returns the result workbook (the failed rows).</summary>
        public virtual Stream ImportExcelFile(Stream file) => ExcelImportHelper.ImportDataFromExcel(file, false, false);

        /// <summary>Stores the application's system data in the database again, as a schema update does: the defined functional rights,
        /// the default security policies, the default search configurations and the predefined jobs.</summary>
        public static void SyncAppSystemDataWithDB()
        {
            var ses = IocContainer.Get<ISessionHelper>();
            ses.DoInTransaction(() => IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB());
            ses.DoInTransaction(() => IocContainer.Get<ISecurityPoliciesRepository>().SynchronizeDefaultSecPoliciesWithDB());
            ses.DoInTransaction(() => IocContainer.Get<ISearchConfigurationRepository>().SynchronizeDefaultConfigsWithDB());
            ses.DoInTransaction(() => IocContainer.Get<IHeavyJobRepository>().SynchronizeDefaultJobsWithDB());
        }

        /// <summary>Takes the pending balance watermarks of every balance repository of the loaded modules (and their caches), as the
        /// balance calculation jobs do.</summary>
        public static void ResetBalancesWaterMarks()
        {
            var repositories = IocContainer.GetAssignableHandlers(typeof(object))
                .Select(h => (Service: h.ComponentModel.Services.First(), Interface: h.ComponentModel.Implementation.GetInterfaces()
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAccountBalanceBaseRepository<,,,,,>))))
                .Where(r => r.Interface != null && !r.Service.ContainsGenericParameters).ToList();
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                foreach (var (service, repositoryInterface) in repositories)
                    repositoryInterface.GetMethod("AggregateBalancesByWaterMark").Invoke(IocContainer.Get(service), null);
            });
        }
    }

    public class PlatformManagementRights : Security.Rights.CrudRights<PlatformManagement>
    {
        public override string NodeName => SR.EntityName_PlatformManagement;
    }
}
