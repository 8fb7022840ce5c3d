using System;
using NHibernate.Exceptions;

namespace MiroLin.BL.NhibTune
{
    /// <summary>Turns SQL Server constraint errors (FK/check 547, unique 2601/2627) into ConstraintViolationException.</summary>
    public class MsSqlExceptionConverter : ISQLExceptionConverter
    {
        public Exception Convert(AdoExceptionContextInfo exInfo)
        {
            var db = ADOExceptionHelper.ExtractDbException(exInfo.SqlException);
            var number = (db as System.Data.SqlClient.SqlException)?.Number ?? (db as Microsoft.Data.SqlClient.SqlException)?.Number;
            if (number == 547 || number == 2601 || number == 2627)
                return new ConstraintViolationException(exInfo.Message, db.InnerException, exInfo.Sql, null);
            return SQLStateConverter.HandledNonSpecificException(exInfo.SqlException, exInfo.Message, exInfo.Sql);
        }
    }
}
