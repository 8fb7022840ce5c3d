using System;
using System.Linq.Expressions;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>A field of the data object T (Field: its name) and the SQL that selects its value.</summary>
    public class FieldToSqlPair<T>
    {
        public FieldToSqlPair(Expression<Func<T, object>> field, string sql)
        {
            Field = ((MemberExpression)(field.Body is UnaryExpression u ? u.Operand : field.Body)).Member.Name;
            Sql = sql;
        }

        public string Field { get; }
        public string Sql { get; set; }
    }
}
