using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Setup.FinLine.Fees
{
    /// <summary>
    /// Типы рассчета комиссии
    /// </summary>
    public enum FinLineFeeCalculationType : byte
    {
        /// <summary>
        /// Единоразово
        /// </summary>
        [Display(Name = "FeeSingle", ResourceType = typeof(SR))]
        Single,

        /// <summary>
        /// Ступенчатый
        /// </summary>
        [Display(Name = "FeeLevel", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        Level,

        /// <summary>
        /// Постепенный
        /// </summary>
        [Display(Name = "FeeStep", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        Step,
    }
}
