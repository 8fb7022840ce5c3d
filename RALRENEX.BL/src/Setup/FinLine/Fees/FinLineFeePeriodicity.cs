using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup.FinLine.Fees
{
    /// <summary>
    /// Типы периодичности уплаты комиссии
    /// </summary>
    public enum FinLineFeePeriodicity : byte
    {
        /// <summary>
        /// По месяцу
        /// </summary>
        [Display(Name = "Month", ResourceType = typeof(SR))]
        Month,

        /// <summary>
        /// По кварталу
        /// </summary>
        [Display(Name = "Quarter", ResourceType = typeof(SR))]
        Quarter,

        /// <summary>
        /// По полугоду
        /// </summary>
        [Display(Name = "SixMonths", ResourceType = typeof(SR))]
        SixMonths,

        /// <summary>
        /// По году
        /// </summary>
        [Display(Name = "Year", ResourceType = typeof(SR))]
        Year,

        /// <summary>
        /// Без периодичности
        /// </summary>
        [Display(Name = "None", ResourceType = typeof(SR))]
        None,
    }
}
