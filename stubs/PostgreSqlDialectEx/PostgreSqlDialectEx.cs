// Stand-in for the SQL Server dialect (MsSql2012DialectEx): PostgreSQL stands in for SQL Server, so the programs get the
// IDialectEx extension over NHibernate's PostgreSQL dialect.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using NHibernate.Cfg;
using NHibernate.Dialect;

namespace MiroLin.BL.NhibTune
{
    public class PostgreSqlDialectEx : PostgreSQL83Dialect, IDialectEx
    {
        public string GetDBSQLFileSuffix() => "pgsql";

        /// <summary>Drops and creates the database of the connection string, working through the server's "postgres" database.</summary>
        public void ReCreateSchema(DbConnectionStringBuilder connectionStringBuilder, Action<IEnumerable<string>, IDbConnection, bool> scriptExecutor, Configuration cfg)
        {
            var dbName = connectionStringBuilder["Database"].ToString();
            connectionStringBuilder["Database"] = "postgres";
            var name = "\"" + dbName.Replace("\"", "\"\"") + "\"";
            using (var cn = new Npgsql.NpgsqlConnection(connectionStringBuilder.ConnectionString))
            {
                cn.Open();
                scriptExecutor(new[] { "DROP DATABASE IF EXISTS " + name, "CREATE DATABASE " + name }, cn, false);
            }
        }
    }
}
