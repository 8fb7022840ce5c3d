using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup
{
    /// <summary>
    /// Тип детальной информации по финансовой линии
    /// </summary>
    public enum FinLineDetailType : byte
    {
        /// <summary>
        /// Только под глобал лимит
        /// </summary>
        [Display(Name = "GlobalLimit", ResourceType = typeof(SR))]
        GlobalLimit = 0,

        /// <summary>
        /// По типу транзакции
        /// </summary>
        [Display(Name = "TransactionType", ResourceType = typeof(SR))]
        TrnType = 1,

        /// <summary>
        /// По компании
        /// </summary>
        [Display(Name = "Company", ResourceType = typeof(SR))]
        Company = 2,

        /// <summary>
        /// По контрпартии
        /// </summary>
        [Display(Name = "Counterparty", ResourceType = typeof(SR))]
        Counterparty = 3,
    }
}
