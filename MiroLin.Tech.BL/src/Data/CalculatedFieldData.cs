/*
 * Holds a read-only pairing of a property path, an aggregate function and a field name, set only
 * through the public constructor.
 */
#nullable disable
using MiroLin.BL;

namespace MiroLin.Tech.BL.Data
{
    //[DC 21041/8081] Calculated fields created from aggregate functions applied to PropertyPathInfos
    public sealed class CalculatedFieldData
    {
        public PropertyPathInfo PropertyPath_Info { get; }
        public AggregateFunction Aggregate { get; }
        public string FieldName { get; }

        // ctors

        private CalculatedFieldData() { }

        public CalculatedFieldData(PropertyPathInfo path, AggregateFunction aggregate = AggregateFunction.None, string fieldName = null)
        {
            // A null path throws, so PropertyPath_Info is never null after construction.
            PropertyPath_Info = path ?? throw new System.ArgumentNullException(nameof(path));
            Aggregate = aggregate;
            // Only a null fieldName falls back to the path's PropertyPath_AsFieldName; an empty
            // string is kept as given.
            FieldName = fieldName ?? path.PropertyPath_AsFieldName;
        }
    }
}
