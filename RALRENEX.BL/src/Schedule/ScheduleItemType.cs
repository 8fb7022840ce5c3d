namespace RALRENEX.BL.Schedule
{
    /// <summary>
    /// Тип элемента графика
    /// </summary>
    public enum ScheduleItemType : byte
    {
        /// <summary>
        /// Обычный элемент
        /// </summary>
        Common,

        /// <summary>
        /// Гарантия
        /// </summary>
        Guaranty,

        /// <summary>
        /// Остаток
        /// </summary>
        Residual,
    }
}
