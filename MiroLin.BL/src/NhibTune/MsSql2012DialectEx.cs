/*
 * Extends NHibernate's SQL Server 2012 dialect with custom SQL functions and a VARBINARY(MAX)
 * mapping. On first use it also fills DBDiffSqlProcessor's shared token table with T-SQL
 * replacements. ReCreateSchema connects to master and runs the drop-and-create script from
 * GetSchemaReCreateScript through the caller's executor, retrying when the model database is
 * locked.
 */
namespace MiroLin.BL.NhibTune
{
    using NHibernate;
    using NHibernate.Cfg;
    using NHibernate.Dialect;
    using NHibernate.Dialect.Function;
    using NHibernate.Driver;
    using MiroLin.BL.DB;
    using MiroLin.Tools;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// надмножество диалекта
    /// </summary>
    public class MsSql2012DialectEx : MsSql2012Dialect, IDialectEx
    {
        static MsSql2012DialectEx()
        {
            // IsInited is shared state: if it is already set, the conversions in place are kept
            // and this constructor adds none of its own.
            if (DBDiffSqlProcessor.IsInited)
                return;
            // Each entry maps a portable token in diff scripts to its T-SQL form, so NVL(a, b)
            // becomes ISNULL(a, b) and SUBSTR becomes SUBSTRING.
            DBDiffSqlProcessor.Conversions.Add("NEW_LONG_ID()", "dbo.IDGnr(next value for dbo.IdGen)");
            DBDiffSqlProcessor.Conversions.Add("NEW_GUID()", "NEWID()");
            DBDiffSqlProcessor.Conversions.Add("EXEX_SP_START", "EXEC ");
            DBDiffSqlProcessor.Conversions.Add("EXEX_SP_STOP", "");
            DBDiffSqlProcessor.Conversions.Add("NVL", "ISNULL");
            DBDiffSqlProcessor.Conversions.Add("SUBSTR", "SUBSTRING");
            DBDiffSqlProcessor.Conversions.Add("STRLEN", "LEN");
            DBDiffSqlProcessor.Conversions.Add("STR+", "+");
            DBDiffSqlProcessor.Conversions.Add("CURRDATE", "GETDATE()");
            DBDiffSqlProcessor.GuidIdToString = GuidIdToString;
            DBDiffSqlProcessor.IsInited = true;
        }

        protected override void RegisterLargeObjectTypeMappings()
        {
            base.RegisterLargeObjectTypeMappings();
            // Added after the base mappings so that binary lengths up to int.MaxValue have a
            // column type, VARBINARY(MAX).
            RegisterColumnType(DbType.Binary, int.MaxValue, "VARBINARY(MAX)");
        }

        protected override void RegisterFunctions()
        {
            // ?1, ?2 and ?3 are replaced by the HQL call's arguments in order, so
            // dbo.getpercentage(a, b) in HQL renders as dbo.getpercentage(a, b) with a Decimal
            // result.
            RegisterFunction("dbo.getsplittedvalue", new SQLFunctionTemplate(NHibernateUtil.String, "dbo.getsplittedvalue(?1, ?2, ?3)"));
            RegisterFunction("dbo.getmonthandyear", new SQLFunctionTemplate(NHibernateUtil.String, "dbo.getmonthandyear(?1)"));
            RegisterFunction("dbo.gettime12hourformat", new SQLFunctionTemplate(NHibernateUtil.String, "dbo.gettime12hourformat(?1)"));
            RegisterFunction("dbo.getpercentage", new SQLFunctionTemplate(NHibernateUtil.Decimal, "dbo.getpercentage(?1, ?2)"));
            RegisterFunction("dbo.getdate", new SQLFunctionTemplate(NHibernateUtil.String, "dbo.getdate(?1)"));
            base.RegisterFunctions();
        }

        public string GetDBSQLFileSuffix()
        {
            return "mssql";
        }

        private static string GuidIdToString(Guid id)
        {
            return "'" + id.ToString() + "'";
        }

        public void ReCreateSchema(DbConnectionStringBuilder connectionStringBuilder, Action<IEnumerable<string>, IDbConnection, bool> scriptExecutor, Configuration cfg)
        {
            if (connectionStringBuilder == null)
                throw new ArgumentNullException(nameof(connectionStringBuilder));
            if (scriptExecutor == null)
                throw new ArgumentNullException(nameof(scriptExecutor));
            if (cfg == null)
                throw new ArgumentNullException(nameof(cfg));
            // The caller's builder is changed in place to point at master, because the target
            // database cannot be dropped over a connection to itself. After this call the builder
            // no longer names the target database.
            var dbName = connectionStringBuilder["Initial Catalog"].ToString();
            connectionStringBuilder["Initial Catalog"] = "master";
            string script = GetSchemaReCreateScript(dbName);
            // The driver type comes from the connection.driver_class setting. Type.GetType must be
            // able to resolve that name; otherwise it returns null and CreateInstance throws.
            IDriver driver = (IDriver)Activator.CreateInstance(System.Type.GetType(cfg.Properties["connection.driver_class"]));
            // Up to three attempts are made. Setting i to 4 ends the loop after a success, and the
            // filter below retries only the model-lock error on the first two attempts, so a third
            // failure or any other error propagates.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    using (DbConnection master = driver.CreateConnection())
                    {
                        master.ConnectionString = connectionStringBuilder.ConnectionString;
                        master.Open();

                        scriptExecutor(new[] { script }, master, false);

                        master.Close();
                        Microsoft.Data.SqlClient.SqlConnection.ClearAllPools();
                        i = 4;
                    }
                }
                catch (Exception e) when (i < 2 && e.Message.Contains("Could not obtain exclusive lock on database 'model'"))
                {
                    //повод под model блокироваться появился жесткий: 1) драйвер коннекта выполняет запрос к БД для понимания версии
                    //и некоторые его версии не закрывают это соединение
                    //2) система начала тестироваться в несколько хостов - то есть запрос к 1 это соединение клиентское на другом узле в сети
                    //как закрыть таких "неправильных" драйверов мы не знаем. убивание их процесса представляется чрезмерным..
                    //на случай нагрузки сделаем еще 2 раза попытки
                    continue;
                }
            }
        }

        private static string GetSchemaReCreateScript(string name)
        {
            // The name is escaped two ways: quotes are doubled for the db_id literal and ] is
            // doubled inside the brackets. For example, a]b'c gives the literal a]b''c and the
            // identifier [a]]b'c].
            var literal = name?.Replace("'", "''");
            var identifier = "[" + name?.Replace("]", "]]") + "]";
            // SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions so they do not block DROP
            // DATABASE.
            return string.Format(Cult.Inv(), @"if db_id('{0}') is not null BEGIN
    ALTER DATABASE {1} SET SINGLE_USER WITH ROLLBACK IMMEDIATE
    DROP DATABASE {1}
END;
CREATE DATABASE {1};
ALTER DATABASE {1} SET READ_COMMITTED_SNAPSHOT ON;
                    ", literal, identifier);
        }
    }
}
