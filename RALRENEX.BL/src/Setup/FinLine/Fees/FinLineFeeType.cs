using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup.FinLine.Fees
{
    /// <summary>
    /// Типы комиссии
    /// </summary>
    public enum FinLineFeeType : byte
    {
        /// <summary>
        /// Единоразовая сумма
        /// </summary>
        [Display(Name = "OneTimeAmount", ResourceType = typeof(SR))]
        OneTimeAmount,

        /// <summary>
        /// Периодическая сумма
        /// </summary>
        [Display(Name = "PeriodicAmount", ResourceType = typeof(SR))]
        PeriodicAmount,

        /// <summary>
        /// % от лимита авторизации
        /// </summary>
        [Display(Name = "PercentOfAuthorization", ResourceType = typeof(SR))]
        PercentOfAuthorization,

        /// <summary>
        /// % от неиспользованного лимита
        /// </summary>
        [Display(Name = "PercentOfNonUtilization", ResourceType = typeof(SR))]
        PercentOfNonUtilization,

        /// <summary>
        /// % от использованного лимита
        /// </summary>
        [Display(Name = "PercentOfUtilization", ResourceType = typeof(SR))]
        PercentOfUtilization,
    }
}
