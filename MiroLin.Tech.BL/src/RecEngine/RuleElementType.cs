namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Implicit values from 0 in the listed order; inserting a member renumbers the ones after it.
    /// </summary>
    public enum RuleElementType : byte
    {
        /// <summary>
        /// Критерии
        /// </summary>
        Criteria,
        /// <summary>
        /// Фильтры
        /// </summary>
        Filter,
        /// <summary>
        /// Сравнение
        /// </summary>
        Compar,
        /// <summary>
        /// Вычисления сравнения
        /// </summary>
        ComparCalculation,
        /// <summary>
        /// Группировка
        /// </summary>
        Grouping,
        /// <summary>
        /// Услоия группировки
        /// </summary>
        GroupRecordCond,
        /// <summary>
        /// Критерии сортировки
        /// </summary>
        SortingCriteria
    }
}
