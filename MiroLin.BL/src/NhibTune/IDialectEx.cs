/*
 * Dialect extension that gives a SQL file suffix and rebuilds a schema through a caller-supplied
 * executor, which takes scripts, a connection and a flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using NHibernate.Cfg;

namespace MiroLin.BL.NhibTune
{
	public interface IDialectEx
	{
		string GetDBSQLFileSuffix();
		void ReCreateSchema(DbConnectionStringBuilder connectionStringBuilder, System.Action<IEnumerable<string>,  IDbConnection, bool> scriptExecutor, Configuration cfg);
	}
}
