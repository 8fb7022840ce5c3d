/*
 * Maps CLR types to SQL Server column types and back, for choosing column and parameter types in
 * generated SQL. GetDbType unwraps Nullable<T> before the lookup and falls back to NVarChar for
 * any type missing from the table, and GetColType searches the same table in reverse.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MiroLin.BL.DB
{
    public static class SqlHelper
    {
        /// <summary>
        /// Appended after string columns read from temp tables, so comparisons on them use the
        /// current database's default collation.
        /// </summary>
        public const string COLLATION_EXPR = "COLLATE DATABASE_DEFAULT";

        private static readonly IReadOnlyDictionary<System.Type, SqlDbType> _typeMap = new Dictionary<System.Type, SqlDbType>
        {
            {typeof (string), SqlDbType.NVarChar},
            {typeof (char[]), SqlDbType.NVarChar},
            {typeof (byte), SqlDbType.TinyInt},
            {typeof (short), SqlDbType.SmallInt},
            {typeof (int), SqlDbType.Int},
            {typeof (long), SqlDbType.BigInt},
            {typeof (byte[]), SqlDbType.Image},
            {typeof (bool), SqlDbType.Bit},
            {typeof (System.DateTime), SqlDbType.DateTime2},
            {typeof (System.DateTimeOffset), SqlDbType.DateTimeOffset},
            {typeof (decimal), SqlDbType.Money},
            {typeof (float), SqlDbType.Real},
            {typeof (double), SqlDbType.Float},
            {typeof (System.TimeSpan), SqlDbType.Time},
            {typeof (System.Guid), SqlDbType.UniqueIdentifier},
        };

        public static SqlDbType GetDbType(System.Type giveType)
        {
            // Turns int? into int, so nullable and plain values get the same SQL type; a null
            // argument makes GetUnderlyingType throw.
            giveType = System.Nullable.GetUnderlyingType(giveType) ?? giveType;
            if (!_typeMap.ContainsKey(giveType))
            {
                return SqlDbType.NVarChar; //сделал т.к. все параметры приходят через NH и из его мапинга берется тип
            }
            return _typeMap[giveType];
        }

        public static SqlDbType GetDbType<T>()
        {
            return GetDbType(typeof(T));
        }

        public static System.Type GetColType(SqlDbType dbType)
        {
            // Returns the first key whose value matches, so NVarChar yields one of string or
            // char[], and a SQL type absent from the table, such as VarChar, yields null.
            return _typeMap.Where(x => x.Value == dbType).Select(x => x.Key).FirstOrDefault();
        }
    }
}
