/*
 * Opens each NHibernate connection with the connection string of the first registered
 * IConectionContext, and falls back to the configured string when none is registered.
 */
using NHibernate.Connection;
using System.Data.Common;
using System.Linq;

namespace MiroLin.BL.NhibTune
{
    /// <summary>
    /// Провайдер подключения к БД
    /// </summary>
    public class ContextConnectionProvider : DriverConnectionProvider
    {
        public override DbConnection GetConnection()
        {
            var conn = Driver.CreateConnection();
            try
            {
                var connectionContext = IocContainer.GetAll<IConectionContext>().FirstOrDefault();
                conn.ConnectionString = connectionContext == null ? ConnectionString : connectionContext.GetConnectionString();
                conn.Open();
            }
            catch
            {
                // Disposing before rethrowing keeps a connection that failed to open from leaking;
                // on success the caller owns the open connection.
                conn.Dispose();
                throw;
            }
            return conn;
        }
    }
}
