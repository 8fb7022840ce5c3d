using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup.Transaction
{
    /// <summary>
    /// Категория транзакции
    /// </summary>
    public enum DITransactionCategory : byte
    {
        /// <summary>
        /// Финансирование
        /// </summary>
        [Display(Name = "Financing", ResourceType = typeof(SR))]
        Financing = 0,

        /// <summary>
        /// Инвестиция
        /// </summary>
        [Display(Name = "Investment", ResourceType = typeof(SR))]
        Investment = 1,
    }
}
