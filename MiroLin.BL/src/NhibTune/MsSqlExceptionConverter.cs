using System;
using NHibernate.Exceptions;

namespace MiroLin.BL.NhibTune
{
    /// <summary>
    /// Turns constraint errors of SQL Server (FK/check 547, unique 2601/2627) and PostgreSQL (FK 23503, unique 23505) into
    /// ConstraintViolationExException, which the deletes and the error pages catch.
    /// </summary>
    public class MsSqlExceptionConverter : ISQLExceptionConverter
    {
        public Exception Convert(AdoExceptionContextInfo exInfo)
        {
            var db = ADOExceptionHelper.ExtractDbException(exInfo.SqlException);
            var number = (db as System.Data.SqlClient.SqlException)?.Number ?? (db as Microsoft.Data.SqlClient.SqlException)?.Number;
            var pg = db as Npgsql.PostgresException;
            if (number == 547 || number == 2601 || number == 2627 || pg?.SqlState == "23503" || pg?.SqlState == "23505")
                return new ConstraintViolationExException(exInfo.Message, db.InnerException, exInfo.Sql, pg?.ConstraintName);
            return SQLStateConverter.HandledNonSpecificException(exInfo.SqlException, exInfo.Message, exInfo.Sql);
        }
    }
}
