/*
 * Registers one instance rule for DiTreasuryFilter, tagged with _tagsForQfValidation, that runs
 * three checks in turn and adds a message to the validation context for each failure. All checks
 * run even after one fails, so a single pass can report several errors, and the rule returns false
 * if any failed.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using NHibernate.Validator.Engine;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryValidator : BaseSettingParametersValidator<DiTreasuryFilter>
    {
        public DiTreasuryValidator()
        {
            ValidateInstance
             .By((filter, validationContext) =>
             {
                 bool hasMistake = false;
                 // DateTo is required only when ViewType is 0, and a whitespace-only value counts
                 // as missing.
                 if (filter.ViewType == 0 && string.IsNullOrWhiteSpace(filter.DateTo))
                 {
                     validationContext.AddInvalid(string.Format(Cult.Inv(), MiroLin.BL.SR.ShouldbeEmptyOr, SR.DateTo, MiroLin.BL.SR.Not));
                     hasMistake = true;
                 }
                 // At least one balance flag must be set; with all three false, one message naming
                 // all three options is added.
                 if (!filter.UseBankAccountBalance && !filter.UseIntercoAccountBalance && !filter.UseOutstandingBalance)
                 {
                     validationContext.AddInvalid(string.Format(Cult.Inv(), SR.PropertyMustBeChecked,
                        $"{SR.UseBankAccountBalance} {SR.Or} {SR.UseIntercoAccountBalance} {SR.Or} {SR.UseOutstandingBalance}"));
                     hasMistake = true;
                 }
                 // DateFrom is required for every ViewType, but IsNullOrEmpty lets a string of
                 // spaces pass.
                 if (string.IsNullOrEmpty(filter.DateFrom))
                 {
                     validationContext.AddInvalid(string.Format(Cult.Inv(), MiroLin.BL.SR.ShouldbeEmptyOr, SR.DateFrom, MiroLin.BL.SR.Not));
                     hasMistake = true;
                 }

                     return
                         !hasMistake;
             })
             .WithTags(_tagsForQfValidation);
        }
    }
}
