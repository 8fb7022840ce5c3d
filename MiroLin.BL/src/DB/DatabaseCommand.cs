/*
 * Turns SQL with typed placeholders "&@Name TYPE SQLTYPE@&" into named-parameter SQL, then builds
 * and runs it on the current session's connection. ParseParametrizedSQL rewrites each placeholder
 * to @Name and records the name's SQL type. DatabaseCommand takes values by name, checked against
 * those recorded names. CreateDbCommand then adds one parameter per recorded name, typed through
 * ToDbType, with DBNull for any value not set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using NHibernate;

namespace MiroLin.BL.DB
{
    /// <summary>
    /// SQL text whose typed placeholders "&amp;@Name TYPE SQLTYPE@&amp;" became named parameters (@Name).
    /// </summary>
    public sealed class ParametrizedSql
    {
        public string Sql { get; }
        public IReadOnlyDictionary<string, string> ParameterTypes { get; }

        public ParametrizedSql(string sql, IReadOnlyDictionary<string, string> parameterTypes)
        {
            Sql = sql;
            ParameterTypes = parameterTypes;
        }
    }

    public static class ParametrizedDBCommandBuilder
    {
        private static readonly Regex _placeholder = new Regex(@"&@(\w+)\s+TYPE\s+(.+?)@&", RegexOptions.Compiled | RegexOptions.Singleline);

        public static ParametrizedSql ParseParametrizedSQL(string sql)
        {
            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var text = _placeholder.Replace(sql, m =>
            {
                // A name used more than once, in any letter case, keeps one entry holding the last
                // type seen, and every occurrence becomes the same @Name.
                types[m.Groups[1].Value] = m.Groups[2].Value.Trim();
                return "@" + m.Groups[1].Value;
            });
            return new ParametrizedSql(text, types);
        }

        internal static DbType? ToDbType(string sqlType)
        {
            var t = sqlType.ToUpperInvariant();
            if (t.StartsWith("UNIQUEIDENTIFIER", StringComparison.Ordinal)) return DbType.Guid;
            if (t.StartsWith("NVARCHAR", StringComparison.Ordinal) || t.StartsWith("VARCHAR", StringComparison.Ordinal)) return DbType.String;
            if (t.StartsWith("BIGINT", StringComparison.Ordinal)) return DbType.Int64;
            if (t.StartsWith("INT", StringComparison.Ordinal)) return DbType.Int32;
            // The prefix test also maps DATETIME and DATETIME2 to DbType.DateTime.
            if (t.StartsWith("DATE", StringComparison.Ordinal)) return DbType.DateTime;
            if (t.StartsWith("DECIMAL", StringComparison.Ordinal) || t.StartsWith("NUMERIC", StringComparison.Ordinal)) return DbType.Decimal;
            if (t.StartsWith("BIT", StringComparison.Ordinal)) return DbType.Boolean;
            // For an unrecognised type, CreateDbCommand leaves the parameter's DbType unset.
            return null;
        }
    }

    /// <summary>
    /// Command run on the connection (and in the transaction) of the current session.
    /// </summary>
    public sealed class DatabaseCommand
    {
        private readonly ParametrizedSql _sql;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public DatabaseCommand(ParametrizedSql sql)
        {
            _sql = sql ?? throw new ArgumentNullException(nameof(sql));
        }

        public string CommandText => _sql.Sql;

        public void SetParameterValue(string name, object value)
        {
            // Only names parsed from the SQL are accepted, ignoring case; setting a name again
            // overwrites its value.
            if (!_sql.ParameterTypes.ContainsKey(name)) throw new ArgumentException("Unknown parameter " + name, nameof(name));
            _values[name] = value;
        }

        public DbCommand CreateDbCommand()
        {
            var ses = IocContainer.Get<ISessionHelper>();
            // The connection comes from the session helper, and the command joins the current
            // NHibernate transaction when the helper exposes one.
            var cmd = ses.Connection.CreateCommand();
            cmd.CommandText = _sql.Sql;
            (ses as INHibSessionHelper)?.NhibSession.GetCurrentTransaction()?.Enlist(cmd);
            foreach (var p in _sql.ParameterTypes)
            {
                var prm = cmd.CreateParameter();
                prm.ParameterName = "@" + p.Key;
                var dbType = ParametrizedDBCommandBuilder.ToDbType(p.Value);
                if (dbType.HasValue) prm.DbType = dbType.Value;
                // A value never set or set to null is sent as DBNull.
                prm.Value = _values.TryGetValue(p.Key, out var v) && v != null ? v : DBNull.Value;
                cmd.Parameters.Add(prm);
            }
            return cmd;
        }

        /// <summary>
        /// The caller disposes the returned reader.
        /// </summary>
        public IDataReader ExecuteReader() => CreateDbCommand().ExecuteReader();

        public int ExecuteNonQuery()
        {
            // The command is disposed once the provider has returned its affected-row count.
            using (var cmd = CreateDbCommand())
                return cmd.ExecuteNonQuery();
        }
    }
}
