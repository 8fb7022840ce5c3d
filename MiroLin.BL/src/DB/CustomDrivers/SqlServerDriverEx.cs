/*
 * A SQL Server driver for NHibernate that lets SqlInStatementHelper rework each command before the
 * base driver prepares it.
 */
using System.Data.Common;

using NHibernate.Driver;

namespace MiroLin.BL.DB.CustomDrivers
{
  public class SqlServerDriverEx : MicrosoftDataSqlClientDriver
  {
    protected override void OnBeforePrepare(DbCommand command)
    {
      SqlInStatementHelper.PrepareAsOneCommand(command);
      base.OnBeforePrepare(command);
    }
  }
}
