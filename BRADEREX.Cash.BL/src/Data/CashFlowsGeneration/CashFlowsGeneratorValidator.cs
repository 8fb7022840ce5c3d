/*
 * Rejects a generator in the DeleteArr validation scope when any of its cash flows is Actual,
 * unless a reconciliation context with TPLocking is active in the current operation.
 */
using System.Linq;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public class CashFlowsGeneratorValidator<T> : ValidationDefEx<T>
        where T : CashFlowsGenerator
    {
        #region Protected Properties
        /// <summary>
        /// Resolved from the container on every access.
        /// </summary>
        protected IOprnContext OperationCtx => IocContainer.Get<IOprnContext>();
        #endregion Protected Properties

        public CashFlowsGeneratorValidator()
        {
            this.ValidateInstance.By((T entity, IConstraintValidatorContext ctx) =>
            {
                var result = true;
                if (entity.CashFlows.Any(e => e.Status == CashFlowStatus.Actual))
                {
                    if (!OperationCtx.IsContextActive<ReconciliationContext>(ReconciliationContext.TPLocking))
                    {
                        // Example: one Actual flow and no such context adds the
                        // SR.ValidationErrCannotDeleteHasActualFlows message and returns false;
                        // with no Actual flows the context is never checked and the result is
                        // true.
                        ctx.AddInvalid(SR.ValidationErrCannotDeleteHasActualFlows);
                        result = false;
                    }
                }
                return result;
            }).WithTags(ValidationScopeBoxed.DeleteArr);
        }
    }
}
