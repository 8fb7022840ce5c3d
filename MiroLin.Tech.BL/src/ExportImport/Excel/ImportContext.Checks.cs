using System;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    public partial class ImportContext
    {
        /// <summary>As ResolveEntity; with throwIfNotFound an imported reference this database does not hold stops the import.</summary>
        public T ResolveEntity<T>(T value, Expression<Func<T, object>> key, bool throwIfNotFound, string keyCaption = null) where T : class
        {
            var res = ResolveEntity(value, key);
            if (res == null && value != null && throwIfNotFound)
                throw new BLException(SR.RejectDescrCannotResolveEntity + ": " + typeof(T).Name + " " + (keyCaption ?? Convert.ToString(key.Compile()(value), System.Globalization.CultureInfo.InvariantCulture)));
            return res;
        }

        /// <summary>Whether this database holds an entity of type T whose key property has the value.</summary>
        public bool CheckEntityExists<T>(Expression<Func<T, object>> key, object value) where T : class
        {
            var member = (MemberExpression)(key.Body is UnaryExpression u ? u.Operand : key.Body);
            return value != null && FindInDb(typeof(T), member.Member.Name, value) != null;
        }
    }
}
