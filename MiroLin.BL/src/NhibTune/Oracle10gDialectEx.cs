/*
 * Extends the Oracle 10g dialect with Oracle settings for DBDiffSqlProcessor and with a schema
 * reset. The static constructor fills the processor's shared token conversions, GUID formatter and
 * column-name quoting at most once, and skips all of it if the processor is already initialized.
 * ReCreateSchema opens its own connection and runs one procedure call through the supplied
 * executor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using log4net;
using NHibernate.Cfg;
using NHibernate.Driver;
using NHibernate.Dialect;
using MiroLin.BL.DB;

namespace MiroLin.BL.NhibTune
{
    public class Oracle10gDialectEx : Oracle10gDialect, IDialectEx
    {
        
        /// <summary>
        /// An anonymous PL/SQL block that only calls the CLNSCHEMA procedure.
        /// </summary>
        const string SCHEMA_RE_CREATE_SCRIPT = @"BEGIN CLNSCHEMA(); END;";

        static Oracle10gDialectEx()
        {
            // If anything has already set IsInited, none of these conversions or formatters are
            // installed.
            if (DBDiffSqlProcessor.IsInited)
            {
                return;
            }
            DBDiffSqlProcessor.Conversions.Add("NEW_LONG_ID()", "TODO");
            DBDiffSqlProcessor.Conversions.Add("NEW_GUID()", "RAWTOHEX(SYS_GUID())");
            DBDiffSqlProcessor.Conversions.Add("EXEX_SP_START", "BEGIN ");
            DBDiffSqlProcessor.Conversions.Add("EXEX_SP_STOP", "; END;");
            DBDiffSqlProcessor.Conversions.Add("NVL", "NVL");
            DBDiffSqlProcessor.Conversions.Add("SUBSTR", "SUBSTR");
            DBDiffSqlProcessor.Conversions.Add("STRLEN", "LENGTH");
            // Generic string concatenation becomes Oracle's || operator.
            DBDiffSqlProcessor.Conversions.Add("STR+", "||");

            DBDiffSqlProcessor.Conversions.Add("CURRDATE", "CURRENT_DATE");

            DBDiffSqlProcessor.GuidIdToString = GuidIdToString;
            // Column names are wrapped in double quotes, which makes Oracle treat them as
            // case-sensitive identifiers.
            DBDiffSqlProcessor.ColNameFixer = x => "\"" + x + "\"";
            DBDiffSqlProcessor.IsInited = true;
        }
        public string GetDBSQLFileSuffix()
        {
            return "ORA";
        }
        private static string GuidIdToString(Guid id)
        {
            // Emits the 16 bytes of ToByteArray as 32 hex digits in single quotes. That byte order
            // differs from Guid.ToString in the first three groups.
            return "'" + BitConverter.ToString(id.ToByteArray()).Replace("-", "") + "'";
        }
        public void ReCreateSchema(DbConnectionStringBuilder connectionStringBuilder, Action<IEnumerable<string>, IDbConnection, bool> scriptExecutor, Configuration cfg)
        {
            if (connectionStringBuilder == null)
            {
                throw new ArgumentNullException("connectionStringBuilder");
            }

            if (scriptExecutor == null)
            {
                throw new ArgumentNullException("scriptExecutor");
            }

            if (cfg == null)
            {
                throw new ArgumentNullException("cfg");
            }
            // The driver class named in the NHibernate configuration is created by reflection, so
            // the connection type matches the configured driver.
            var driver = (IDriver)Activator.CreateInstance(System.Type.GetType(cfg.Properties["connection.driver_class"]));
            var connection = driver.CreateConnection();
            connection.ConnectionString = connectionStringBuilder.ConnectionString;
            using (connection)
            {
                connection.Open();
                // Runs the single reset block on the open connection. The connection is disposed
                // when the executor returns or throws.
                scriptExecutor(new[] { SCHEMA_RE_CREATE_SCRIPT }, connection, false);
            }
        }
    }
}
