using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup.Transaction
{
    /// <summary>
    /// Подкатегория транзакции
    /// </summary>
    public enum DITransactionSubCategory : byte
    {
        /// <summary>
        /// Кредит до востребования
        /// </summary>
        [Display(Name = "StraightLoan", ResourceType = typeof(SR))]
        StraightLoan = 0,

        /// <summary>
        /// Депозит срочный
        /// </summary>
        [Display(Name = "TermDeposit", ResourceType = typeof(SR))]
        TermDeposit = 1,

        /// <summary>
        /// заем срочный
        /// </summary>
        [Display(Name = "TermBorrowing", ResourceType = typeof(SR))]
        TermBorrowing = 2,

        /// <summary>
        /// Кредит срочный
        /// </summary>
        [Display(Name = "TermLoan", ResourceType = typeof(SR))]
        TermLoan = 3,

        /// <summary>
        /// Дисконт
        /// </summary>
        [Display(Name = "Discount", ResourceType = typeof(SR))]
        Discount = 4,

        /// <summary>
        /// Кр. об-я
        /// </summary>
        [Display(Name = "BondCredit", ResourceType = typeof(SR))]
        BondCredit = 5,

        /// <summary>
        /// Движимое лизингование
        /// </summary>
        [Display(Name = "MovableLeasing", ResourceType = typeof(SR))]
        MovableLeasing = 6,
    }
}
