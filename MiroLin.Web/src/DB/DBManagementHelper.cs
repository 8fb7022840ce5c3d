/*
 * Drives database backup and schema migration through DBManagement and broadcasts progress and
 * outcomes to every client of the DBManagementHub SignalR hub. The static constructor sets up the
 * logger and hub context and subscribes three DBManagement callbacks, so the first use of any
 * member performs these subscriptions once per AppDomain. Migration scripts are the files matching
 * NEXT_*_updatemodel.sql in DB/SQLServer/UpdateDatabase/Models beside the executing assembly.
 * Their versions come from DBManagement.GetScriptVerFromMigFile and are compared as strings with
 * the database's recorded ScriptVer after GetNormalizeScriptVer pads it. Backup and migration log
 * the failure, notify clients and rethrow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Castle.Core.Logging;
using Castle.Windsor;
using Microsoft.AspNet.SignalR;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MiroLin.BL.Logging;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.DB;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tools;
using MiroLin.Web.SignalR.Hubs;

namespace MiroLin.Web.DB
{
    public static class DBManagementHelper
    {
        static DBManagementHelper()
        {
            _logger = LogTools.GetLogger(typeof(DBManagementHelper));
            _hubContext = GlobalHost.ConnectionManager.GetHubContext<DBManagementHub>();

            DBManagement.SubscribeOnShowNotification(SendNotification);
            DBManagement.RegisterBackupPercentCompleteEventHandler(BackupDb_PercentComplete);
            DBManagement.RegisterMigrateStatementExecuteEventHandler(MigrateDB_StatementExecute);
        }

        public static string LastScriptVer
        {
            get
            {
                // The files are sorted ascending by name, so Last is the greatest name. The
                // directory is rescanned on every read, and Last throws InvalidOperationException
                // when no script exists.
                var (_, migFileNamesVers) = GetMigrationFiles();
                return migFileNamesVers.Last();
            }
        }

        /// <summary>
        /// Throws when the database version matches no script file, and returns true when it is not
        /// the newest one.
        /// </summary>
        public static bool CheckIfDBIsObsolete()
        {
            var (_, migFileNamesVers) = GetMigrationFiles();
            var dbScriptVer = GetNormalizeScriptVer(DBManagement.DBInfo.ScriptVer);

            if (migFileNamesVers.IndexOf(dbScriptVer) == -1)
            {
                throw new Exception("The current DB update script not found!");
            }

            var isDBVerSameAsLast = dbScriptVer == migFileNamesVers.Last();

            return !isDBVerSameAsLast;
        }

        /// <summary>
        /// Finds the first run of one or two digits and prefixes "0" to the whole string when that
        /// run is a single digit. Example: "5.3" becomes "05.3", "12.3" stays unchanged, and text
        /// without digits gives an empty match and stays unchanged. A null argument makes
        /// Regex.Match throw.
        /// </summary>
        public static string GetNormalizeScriptVer(string scriptVer)
        {
            var match = new Regex(@"\d{1,2}").Match(scriptVer);
            return match.Value.Length == 1 ? "0" + scriptVer : scriptVer;
        }

        public static void BackupDB()
        {
            var conStr = ConfigProvider.TenantsConfig.MainConectionString;
            try
            {
                DBManagement.BackupDB(conStr);
                _logger.Info("DB backup succeeded!");

                SendNotification("DB backup succeeded!", NotificationType.Success);
            }
            catch (Exception ex)
            {
                _logger.Error("DB backup failed." + Environment.NewLine + "Exception messsage: " + ex.Message + "." +
                              Environment.NewLine + "Stack trace:" + Environment.NewLine + ex.StackTrace);
                if (ex.InnerException != null)
                    _logger.Error("Inner exception message: " + ex.InnerException.Message + "." +
                                  Environment.NewLine + "Inner exception stack trace:" + Environment.NewLine +
                                  ex.InnerException.StackTrace);

                SendNotification("DB backup failed!", NotificationType.Error);
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        public static void MigrateDB()
        {
            // The script list is computed outside the try, so a missing database version throws
            // before any log entry or client notification.
            var scripts = GetFilesToMigrate();
            var conStr = ConfigProvider.TenantsConfig.MainConectionString;
            try
            {
                DBManagement.MigrateDB(conStr, scripts);
                _logger.Info("Migration succeeded!");

                SendNotification("Migration succeded!", NotificationType.Success);
            }
            catch (Exception ex)
            {
                _logger.Error("DB Migration failed." + Environment.NewLine + "Exception messsage: " + ex.Message + "." +
                              Environment.NewLine + "Stack trace:" + Environment.NewLine + ex.StackTrace);
                if (ex.InnerException != null)
                    _logger.Error("Inner exception message: " + ex.InnerException.Message + "." +
                                  Environment.NewLine + "Inner exception stack trace:" + Environment.NewLine +
                                  ex.InnerException.StackTrace);

                SendNotification("DB migration failed!", NotificationType.Error);
                throw;
            }
        }

        /// <summary>
        /// Uses the list in reverse order, so index 0 is the newest script and the index of the
        /// database version equals the number of newer scripts. Example: ascending scripts v1, v2,
        /// v3, v4 reversed to v4, v3, v2, v1 with the database at v2 gives index 2. That takes v4
        /// and v3, and the final reverse returns v3, v4, oldest first and excluding the script
        /// already applied. A database at the newest version yields an empty list.
        /// </summary>
        public static IEnumerable<FileInfo> GetFilesToMigrate(Tech.BL.Settings.DBVersionInfo dbInfo = null)
        {
            var (migFilesInfo, migFileNamesVers) = GetMigrationFiles(true);
            if (dbInfo == null) dbInfo = DBManagement.DBInfo;
            var dbScriptVer = GetNormalizeScriptVer(dbInfo.ScriptVer);
            var activeDBScriptIndex = migFileNamesVers.IndexOf(dbScriptVer);

            if (activeDBScriptIndex == -1)
            {
                throw new Exception("The current DB update script not found!");
            }
            if (activeDBScriptIndex != 0)
            {
                var scripts = new List<FileInfo>();
                for (var i = 0; i < activeDBScriptIndex; i++)
                {
                    scripts.Add(migFilesInfo[i]);
                }

                scripts.Reverse();
                return scripts;
            }
            else return new List<FileInfo>();
        }

        private static (IList<FileInfo>, IList<string>) GetMigrationFiles(bool reverseOrder = false)
        {
            // CodeBase gives the assembly's original location rather than a shadow-copy path, and
            // it is turned from a URI into a local directory.
            var startPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            var sqlFiles = Directory.GetFiles(Path.Combine(startPath, "DB", "SQLServer", "UpdateDatabase", "Models"), "NEXT_*_updatemodel.sql").ToList();

            // OrderBy on names uses the current culture's string comparison, so the version order
            // holds only while file names sort in version order.
            var migFilesInfo = sqlFiles.Select(f => new FileInfo(f)).OrderBy(f => f.Name).ToList();
            if (reverseOrder) migFilesInfo.Reverse();

            // The two lists share one order, so an index into the versions also selects the
            // matching FileInfo.
            var migFileNamesVers = migFilesInfo.ConvertAll(f => DBManagement.GetScriptVerFromMigFile(f.Name));
            return (migFilesInfo, migFileNamesVers);
        }

        #region Event handlers

        private static void BackupDb_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // Progress is sent as invariant-culture text of the percentage.
            SendNotification(e.Percent.ToStringInvariant(), NotificationType.Default, "DB backing up percent complete");
        }

        private static void MigrateDB_StatementExecute(object sender, StatementEventArgs e)
        {
            SendNotification(e.SqlStatement, NotificationType.Default, "Statement execution");
        }

        /// <summary>
        /// Clients.All is dynamic, so sendNotification is resolved at run time and is broadcast to
        /// every connected hub client. The name has to match the handler the clients register.
        /// </summary>
        private static void SendNotification(string msg, NotificationType notificationType, string msgHead = null)
        {
            _hubContext.Clients.All.sendNotification(new DBNotification
            {
                MessageHead = msgHead,
                Message = msg,
                Type = notificationType
            });
        }

        #endregion Event handlers

        /// <summary>
        /// Payload sent to the clients. Its property names are what client code reads.
        /// </summary>
        private class DBNotification
        {
            public string MessageHead { get; set; }

            public string Message { get; set; }

            public NotificationType Type { get; set; }
        }

        private static readonly ILogger _logger;
        private static readonly IHubContext _hubContext;
    }
}
