/*
 * Backs up a SQL Server database through SMO and applies migration scripts in the order the caller
 * gives. The static delegate fields keep the handlers that callers register, and each handler
 * stays for every later call. BackupDB and MigrateDB attach them when they run, so handlers must
 * be registered before that. Each script's file name carries the version that MigrateDB records
 * once the script finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.DB
{
    /// <summary>Backs up the SQL Server database and runs the migration scripts (NEXT_&lt;version&gt;_updatemodel.sql) on it.</summary>
    public static class DBManagement
    {
        /// <summary>
        /// Multicast delegates: registering adds a handler, and this class never removes one.
        /// </summary>
        private static DBManagementDel _showNotification;
        private static PercentCompleteEventHandler _backupPercentComplete;
        private static StatementEventHandler _statementExecuted;

        /// <summary>
        /// Calls Load on every read, so nothing is cached between reads.
        /// </summary>
        public static DBVersionInfo DBInfo => DBVersionInfo.Load();

        public static void SubscribeOnShowNotification(DBManagementDel handler) => _showNotification += handler;

        public static void RegisterBackupPercentCompleteEventHandler(PercentCompleteEventHandler handler) => _backupPercentComplete += handler;

        public static void RegisterMigrateStatementExecuteEventHandler(StatementEventHandler handler) => _statementExecuted += handler;

        /// <summary>
        /// Example: NEXT_2.10_updatemodel.sql and next_2.10_UPDATEMODEL.SQL both give 2.10, because
        /// the match ignores case and must cover the whole name.
        /// </summary>
        public static string GetScriptVerFromMigFile(string fileName) =>
            Regex.Match(fileName, @"^NEXT_(.+)_updatemodel\.sql$", RegexOptions.IgnoreCase).Groups[1].Value;

        /// <summary>Full backup of the connection's database into the server's backup folder.</summary>
        public static void BackupDB(string conStr)
        {
            var dbName = new SqlConnectionStringBuilder(conStr).InitialCatalog;
            var server = new Server(new ServerConnection(new SqlConnection(conStr)));
            // Progress events fire every 10 percent. The file name is the database name, an
            // underscore, the local time to the second, and .bak.
            var backup = new Backup { Action = BackupActionType.Database, Database = dbName, PercentCompleteNotification = 10 };
            backup.Devices.AddDevice(Path.Combine(server.BackupDirectory, dbName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak"), DeviceType.File);
            // Only handlers registered before this call are attached to this backup.
            if (_backupPercentComplete != null) backup.PercentComplete += _backupPercentComplete;
            _showNotification?.Invoke("Backing up " + dbName, NotificationType.Info);
            backup.SqlBackup(server);
        }

        /// <summary>Runs the scripts in the given order; after each one the database version becomes the script's.</summary>
        public static void MigrateDB(string conStr, IEnumerable<FileInfo> scripts)
        {
            var connection = new ServerConnection(new SqlConnection(conStr));
            // Attached before the loop, so the handlers see the statements of every script.
            if (_statementExecuted != null) connection.StatementExecuted += _statementExecuted;
            try
            {
                foreach (var script in scripts)
                {
                    _showNotification?.Invoke(script.Name, NotificationType.Info, "Running script");
                    // Each file runs as one call on the shared connection. If it throws, the loop
                    // stops, the version stays at the last finished script, and the finally block
                    // still disconnects.
                    connection.ExecuteNonQuery(File.ReadAllText(script.FullName));
                    DBVersionInfo.SetScriptVer(GetScriptVerFromMigFile(script.Name));
                }
            }
            finally
            {
                connection.Disconnect();
            }
        }
    }
}
