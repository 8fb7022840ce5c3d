using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.NhibTune;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    public partial class ImportContext
    {
        /// <summary>
        /// Points the reference, or the items of the set, in the entity's property at the entities of this database with
        /// the same value of the key property (e.g. "Code" or "Id"); unknown ones are dropped.
        /// </summary>
        public void ResolveCollection(object entity, string property, string key)
        {
            var p = entity?.GetType().GetProperty(property);
            var val = p?.GetValue(entity);
            if (val == null) return;
            object Resolve(object r)
            {
                var t = r.GetNHibUnProxyType();
                var k = t.GetProperty(key).GetValue(r);
                if (_resolved.TryGetValue((t, k), out var found)) return found;
                return _resolved[(t, k)] = FindInDb(t, key, k);
            }
            var (isCollection, itemType) = MappingConvention.IsCollectionAndItemsType(p.PropertyType);
            if (!isCollection)
            {
                if (p.CanWrite) p.SetValue(entity, Resolve(val));
                return;
            }
            var resolved = ((IEnumerable)val).Cast<object>().Select(Resolve).Where(r => r != null).ToList();
            var coll = typeof(ICollection<>).MakeGenericType(itemType);
            coll.GetMethod("Clear").Invoke(val, null);
            foreach (var r in resolved) coll.GetMethod("Add").Invoke(val, new[] { r });
        }
    }
}
