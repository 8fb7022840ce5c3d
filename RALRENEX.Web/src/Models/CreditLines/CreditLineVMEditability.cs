/*
 * Makes four credit line view model fields read-only through a rule keyed on IsLinkedToTrn,
 * applied always and carrying an explaining message: currency, amount, validity start and global
 * limits.
 */
using MiroLin.BL.Validation.Editability;
using System;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.CreditLines
{
    public class CreditLineVMEditability : EntityEditabilityBuilder<CreditLineVM>
    {
        protected override IEntityEditabilityBuilderInitial<CreditLineVM> Configure()
        {
            return this.SetRule2BeReadOnly(Term(l => l.IsLinkedToTrn))
                 .ApplyAlways()
                 .ForFields(new Expression<Func<CreditLineVM, object>>[] { l => l.Currency, l => l.Amount, l => l.ValidityFrom, l => l.GlobalLimits})
                 .WithExplainMessage("This line is used in transaction");
        }
    }
}
