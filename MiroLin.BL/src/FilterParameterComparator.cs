using System.Collections.Generic;

namespace MiroLin.BL
{
    /// <summary>
    /// Comparer для сравнения фильтров, полученных от интерфейса.
    /// Фильтры считаются идентичными, если совпадают: Entity path, PropertyPath, Operator, PropertyValue, флаги "НЕ", "В группе ИЛИ" (на текущем уровне).
    /// Порядок сравниваемых фильтров значения не имеет.
    /// </summary>
    public class FilterParameterComparator : IEqualityComparer<FilterParameter>
    {
        /// <summary>
        /// Определяет равны ли указанные объекты.
        /// </summary>
        /// <param name="x">Первый объект для сравнения.</param>
        /// <param name="y">Второй объект для сравнения.</param>
        public bool Equals(FilterParameter x, FilterParameter y)
        {
            // Two filters are equal only when every listed field matches. The entity type is
            // compared by FullName, not by Type identity. Both arguments must be non-null.
            return x != null && y != null && x.EnityType.FullName == y.EnityType.FullName && x.PropertyPath == y.PropertyPath && x.Operator == y.Operator && x.PropertyValue == y.PropertyValue && x.IsNot == y.IsNot && x.IsInOrGroup == y.IsInOrGroup;
        }

        /// <summary>
        /// Возвращает хеш-код для указанного объекта.
        /// </summary>
        /// <param name="obj">Объект, для которого возвращается хеш-код</param>
        public int GetHashCode(FilterParameter obj)
        {
            if (obj == null)
            {
                return 0.GetHashCode();
            }

            // Built only from the fields Equals compares, so equal filters always get equal
            // hashes. XOR ignores field order, and equal values in two fields cancel each other
            // out.
            int hash = obj.EnityType.FullName.GetHashCode()
                ^ obj.PropertyPath.GetHashCode()
                ^ ((byte)obj.Operator).GetHashCode()
                ^ obj.IsNot.GetHashCode()
                ^ obj.IsInOrGroup.GetHashCode();

            // A null PropertyValue adds nothing to the hash. This matches Equals, where two null
            // values compare as equal.
            if (obj.PropertyValue != null)
            {
                hash ^= obj.PropertyValue.GetHashCode();
            }

            return hash;
        }
    }
}
