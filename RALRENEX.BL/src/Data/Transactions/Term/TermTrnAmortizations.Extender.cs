/*
 * Declares the validation rules for term transaction amortizations, an enum of amortization
 * calculation modes, and an interface grouping tax flags with a calculation basis and an amount.
 */
namespace RALRENEX.BL.Data.Transactions.Term
{
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;


/// <summary>
/// The rules are registered in the constructor, so every new validator instance carries both
/// checks.
/// </summary>
public class TermTrnAmortizationsRuleValidator : ValidationDefEx<TermTrnAmortizations>
    {
         public TermTrnAmortizationsRuleValidator()
         {
             // Zero is accepted here; a negative value such as -5 fails this comparison.
             this.DefineComparison(x => x.FirstRedemption).Compare(Relation.GreaterOrEqualTo, 0m);
             this.DefineComparison(x => x.FirstAnnuity).Compare(Relation.GreaterOrEqualTo, 0m);
         }
    }
}

namespace RALRENEX.BL.Data.Transactions
{
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data.Transactions.Term;

    /// <summary>
    /// The values are explicitly numbered 0 to 2 and stored as a byte, so reordering members keeps
    /// their numbers.
    /// </summary>
    public enum AmortizationsCalculationMode : byte
         {
    /// <summary>
    /// The Display name is used as a resource key rather than as literal text.
    /// </summary>
    [Display(Name = "ConstantAmortization", ResourceType = typeof(SR))]
    ConstantAmortization = 0,
    [Display(Name = "ConstantAnnuity", ResourceType = typeof(SR))]
    ConstantAnnuity = 1,
    [Display(Name = "ConstantAnnuityVarRate", ResourceType = typeof(SR))]
    ConstantAnnuityVarRate = 2
    }
}


namespace RALRENEX.BL.Data.Transactions
{
using MiroLin.BL.Validation;


    public interface ITransactionTax
    {

        bool Tax { get; set; }

        bool Interests { get; set; }

        bool Amortization { get; set; }

        TrnTaxCalculationBasis CalcBasis { get; set; }

        decimal Amount { get; set; }


    }
}
