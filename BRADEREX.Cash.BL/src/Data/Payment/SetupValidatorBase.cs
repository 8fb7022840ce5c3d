/*
 * Base for setup validators that subclasses extend by overriding IsValid, which here accepts
 * everything. IsValidInContext applies IsValid only while the SETUP_VALIDATION context is active.
 * WarningValidation, outside the TRN_VALIDATION context, turns IsValid failures into errors only
 * for persisted setups that the supplied callback reports as in use.
 */
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using System;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class SetupValidatorBase<T, TId> : ValidationDefEx<T>
        where T : class, IEntity<TId>
    {
        protected bool WarningValidation(T setup, IConstraintValidatorContext ctx, Func<TId, bool> isSetupInUse)
        {
            if (setup == null)
            {
                throw new ArgumentNullException(nameof(setup));
            }

            if (ctx == null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }

            if (isSetupInUse == null)
            {
                throw new ArgumentNullException(nameof(isSetupInUse));
            }

            // Transient setups, and validation inside TRN_VALIDATION, pass without running
            // IsValid.
            if (setup.IsTransient() || IocContainer.Get<IOprnContext>().IsContextActive(PaymentSetupValidatorsHelper.TRN_VALIDATION))
            {
                // no validation in this case
                return true;
            }

            var valid = true;
            // IsValid writes into a private context first, so its messages reach ctx only when the
            // setup is also in use; failures on an unused setup are dropped and the result stays
            // true.
            var context = new ConstraintValidatorContext(string.Empty, string.Empty);
            if (!IsValid(setup, context))
            {
                if (isSetupInUse(setup.Id))
                {
                    valid = false;
                    foreach (var m in context.InvalidMessages)
                    {
                        ctx.AddInvalid(m.Message, m.PropertyName);
                    }
                }
            }
            return valid;
        }

        protected bool IsValidInContext(T setup, IConstraintValidatorContext ctx)
        {
            return !IocContainer.Get<IOprnContext>().IsContextActive(PaymentSetupValidatorsHelper.SETUP_VALIDATION) ||
                IsValid(setup, ctx);
        }

        protected internal virtual bool IsValid(T setup, IConstraintValidatorContext ctx)
        {
            return true;
        }
    }
}
