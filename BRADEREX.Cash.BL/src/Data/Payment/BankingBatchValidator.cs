using BRADEREX.Cash.BL.Setup.Payment;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Validation;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankingBatchValidator

    /// <summary>
    /// Business-logic checks run only outside plain data validation.
    /// </summary>
    public class BankingBatchValidator : ValidationDefEx<BankingBatch>
    {
        public BankingBatchValidator()
        {
            Define(e => e.IdServiceJob).NotNullableAndNotEmpty();
            Define(e => e.Number).MaxLength(16);
            // A batch from which no transfer is being detached passes. Otherwise every stored
            // balancing transfer that references it must be in SendError.
            this.ValidateInstance.ByForBusinessLogicOnly((entity, ctx) =>
            {
                var valid = true;
                var entityId = entity.Id;
                // A transfer still in the set whose batch link was cleared is being detached.
                var hasEmpty = entity.Transfers.Any(t => t.BankingBatch == null);
                if (!hasEmpty)
                {
                    return valid;
                }

                // Queries stored rows rather than the in-memory set, so unsaved changes to
                // transfers are not seen. Only BalancingTransfer rows are checked.
                var hasAllSendError = IocContainer.Get<IRepository<BalancingTransfer, long>>().Queryable
                                                  .Where(t => t.BankingBatch.Id == entityId)
                                                  .All(t => t.BankingBatch == null || t.LifecycleStatus == PaymentTransactionStatus.SendError);

                if (!hasAllSendError)
                {
                    valid = false;
                    ctx.AddInvalid(SR.ErrAllTransfersShouldHaveSendErrorStatus);
                }

                return valid;
            });
        }
    }

    #endregion
}
