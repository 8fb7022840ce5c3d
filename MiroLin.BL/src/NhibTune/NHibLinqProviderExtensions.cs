namespace MiroLin.BL.NhibTune
{
    using System.Linq;

    /// <summary>
    /// Расширения NHibernate linq
    /// </summary>
    public static class NHibLinqProviderExtensions
    {
        /// <summary>Проверка равенства с другим значением</summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="value">Значение</param>
        /// <param name="val">Сравниваемое значение</param>
        public static bool Eq<T>(this T value, T val)
        {
            // Inside an NHibernate query this becomes SQL equality. Run in memory, it calls Equals
            // on the argument, so a null val of reference type throws NullReferenceException.
            return val.Equals(value);
        }

        /// <summary>Проверка вхождения значения в множество</summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="value">Значение</param>
        /// <param name="values">Множество</param>
        public static bool In<T>(this T value, params T[] values)
        {
            // Run in memory, a call with no values gives an empty array and returns false. A null
            // array makes Contains throw ArgumentNullException.
            return values.Contains(value);
        }

        /// <summary>Проверка вхождения значения в множество</summary>
        /// <param name="value">Значение</param>
        /// <param name="values">Множество</param>
        public static bool In<T>(this T value, IQueryable<T> values)
        {
            // Outside a translated query, Queryable.Contains executes the values query
            // immediately.
            return values.Contains(value);
        }

        /// <summary>Проверка невхождения значения в множество</summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="value">Значение</param>
        /// <param name="values">Множество</param>
        public static bool NotIn<T>(this T value, params T[] values)
        {
            // An empty set returns true.
            return !values.Contains(value);
        }

        /// <summary>Проверка невхождения значения в множество</summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="value">Значение</param>
        /// <param name="values">Множество</param>
        public static bool NotIn<T>(this T value, IQueryable<T> values)
        {
            return !values.Contains(value);
        }
    }
}
