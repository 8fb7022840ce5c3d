using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Term amortization method; ConstantAmortization = 0 is the default.
    /// </summary>
    public enum TermAmortizationsCalculationMode : byte
	{
		/// <summary>
		/// Постоянный погашенний
		/// </summary>
		[Display(ResourceType = typeof(SR), Name = "ConstantAmortization")]
		ConstantAmortization = 0,

		/// <summary>
		/// Постоянный аннуитет
		/// </summary>
		[Display(ResourceType = typeof(SR), Name = "ConstantAnnuity")]
		ConstantAnnuity,

		/// <summary>
		/// Постоянный аннуитет с переменой ставкой
		/// </summary>
		[Display(ResourceType = typeof(SR), Name = "ConstantAnnuityVarRate")]
		ConstantAnnuityVarRate
	}
}
