/*
 * Registers IsValidInContext as the instance validator under the shared payment setup tags, so
 * subclass IsValid rules run only during setup validation.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class SetupWithWarningsValidatorBase<T, TId> : SetupValidatorBase<T, TId>
        where T : class, IEntity<TId>, IEntityWithWarnings
    {
        public SetupWithWarningsValidatorBase()
        {
            ValidateInstance.By(IsValidInContext)
                .WithTags(PaymentSetupValidatorsHelper._IsPaymentSetupValid_tags);
        }
    }
}
