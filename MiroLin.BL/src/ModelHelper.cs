using System;
using System.Collections.Generic;
using System.Data;
using Castle.Core.Logging;
using MiroLin.BL.DB;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Mapping;
using NHibernate.Tool.hbm2ddl;

namespace MiroLin.BL
{
	/// <summary>
	/// Schema scripts from the mapped configuration and SQL run on the connection (and transaction) of the current session.
	/// </summary>
	public class ModelHelper : IModelHelper
	{
		private static readonly Lazy<ILogger> _log = new Lazy<ILogger>(() => LogTools.GetLogger(typeof(ModelHelper)));

		public Configuration InitCfg() => IocContainer.Get<INhibConfigurationFactory>().Create();

		public string[] GetDropSchemaScript(ISessionHelper ses) =>
			InitCfg().GenerateDropSchemaScript(ses.GetSessionImplementation().Factory.Dialect);

		public string[] GetCreateSchemaScript(ISessionHelper ses) =>
			InitCfg().GenerateSchemaCreationScript(ses.GetSessionImplementation().Factory.Dialect);

		/// <summary>Drops the mapped tables on the database of <paramref name="cc"/>, leaving it empty for the schema scripts.</summary>
		public void ReCreateEmptyDB(IConectionContext cc) => SchemaExportOn(cc.GetConnectionString()).Drop(false, true);

		/// <summary>Creates the mapped tables on the tenant's database.</summary>
		public void CreateTenantSchema(string tenantCode, string connectionString) => SchemaExportOn(connectionString).Create(false, true);

		private SchemaExport SchemaExportOn(string connectionString)
		{
			var cfg = InitCfg();
			var props = new Dictionary<string, string>(cfg.Properties) { [NHibernate.Cfg.Environment.ConnectionString] = connectionString };
			props.Remove(NHibernate.Cfg.Environment.ConnectionStringName);
			return new SchemaExport(cfg, props);
		}

		/// <summary>The Service Broker objects the queue reader talks through: JobClient to JobService on JobContract.</summary>
		public void CreateServiceBroker(string tenantCode)
		{
			var cc = IocContainer.Get<IConectionContext>();
			var ses = IocContainer.Get<ISessionHelper>();
			using (var cn = ses.NhibDriver.CreateConnection())
			{
				cn.ConnectionString = string.IsNullOrEmpty(tenantCode) ? cc.GetConnectionString() : cc.GetConnectionString(tenantCode);
				cn.Open();
				foreach (var sql in new[]
				{
					"IF NOT EXISTS (SELECT * FROM sys.service_message_types WHERE name = 'JobRequest') CREATE MESSAGE TYPE JobRequest VALIDATION = NONE",
					"IF NOT EXISTS (SELECT * FROM sys.service_contracts WHERE name = 'JobContract') CREATE CONTRACT JobContract (JobRequest SENT BY INITIATOR)",
					"IF OBJECT_ID('JobClientQueue') IS NULL CREATE QUEUE JobClientQueue",
					"IF OBJECT_ID('JobServiceQueue') IS NULL CREATE QUEUE JobServiceQueue",
					"IF NOT EXISTS (SELECT * FROM sys.services WHERE name = 'JobClient') CREATE SERVICE JobClient ON QUEUE JobClientQueue",
					"IF NOT EXISTS (SELECT * FROM sys.services WHERE name = 'JobService') CREATE SERVICE JobService ON QUEUE JobServiceQueue (JobContract)"
				})
				{
					using (var cmd = cn.CreateCommand())
					{
						cmd.CommandText = sql;
						cmd.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>Rows affected. With <paramref name="noInProcessing"/> the IN-list rewriting leaves the text alone.</summary>
		public int ExecuteSQL(string sql, bool noInProcessing = true)
		{
			var ses = IocContainer.Get<ISessionHelper>();
			using (var cmd = ses.Connection.CreateCommand())
			{
				cmd.CommandText = noInProcessing && !sql.StartsWith(SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX, StringComparison.InvariantCulture)
					? SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX + sql
					: sql;
				(ses as INHibSessionHelper)?.NhibSession.GetCurrentTransaction()?.Enlist(cmd);
				return cmd.ExecuteNonQuery();
			}
		}

		public int ExecuteCommandWithParams(DatabaseCommand command, bool ignorrErrors = false)
		{
			try
			{
				return command.ExecuteNonQuery();
			}
			catch (Exception ex) when (ignorrErrors)
			{
				_log.Value.Warn("Command failed: " + command.CommandText, ex);
				return -1;
			}
		}

		public void ExecuteScripts(IEnumerable<string> scripts) => ExecuteScripts(scripts, false, false);

		/// <summary>
		/// Runs the scripts in order. A failing script is skipped when <paramref name="ignorErrors"/>; with
		/// <paramref name="reopenSession"/> the session is then replaced, since the failure may have broken it.
		/// </summary>
		public void ExecuteScripts(IEnumerable<string> scripts, bool ignorErrors, bool reopenSession = false)
		{
			foreach (var script in scripts)
			{
				try
				{
					ExecuteSQL(script, false);
				}
				catch (Exception ex) when (ignorErrors)
				{
					_log.Value.Warn("Script failed: " + script, ex);
					if (reopenSession)
					{
						var ses = IocContainer.Get<ISessionHelper>();
						ses.EndSession();
						ses.OpenSession();
					}
				}
			}
		}

		/// <summary>True when the mapped id of the entity gets its value from a generator rather than being assigned.</summary>
		public bool IsEntityIdAutoGenerated(Type t) =>
			InitCfg().GetClassMapping(t)?.RootClazz.Identifier is SimpleValue id && id.IdentifierGeneratorStrategy != "assigned";
	}
}
