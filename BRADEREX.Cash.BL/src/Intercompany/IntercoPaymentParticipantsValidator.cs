/*
 * Validates payment participants. From and To are required, and a check that runs for business
 * logic only rejects a missing target as well as a From/To pair that no interco chart contains
 * together.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using System.Linq;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentParticipantsValidator : BRADEREX.Cash.BL.Data.Transaction.TransactionParticipantsValidator<IntercoPaymentParticipants>
    {
        public IntercoPaymentParticipantsValidator()
        {
            Define(x => x.From).NotNullable();
            Define(x => x.To).NotNullable();

            ValidateInstance.ByForBusinessLogicOnly((payment, validationContext) =>
            {
                bool result = true;

                // Reports the To error and stops only when To and AcFrom are both null. In every
                // other case the chart lookup step runs.
                if (payment.To == null && payment.AcFrom == null)
                {
                    result = false;
                    validationContext.AddInvalid<IntercoPaymentParticipants, GeneralSetup.BL.Company>(SR.ValidationErrToCmpEmpty, e => e.To);
                    return result;
                }

                if (payment.To != null && payment.From != null)
                {
                    // The chart repository is resolved from the IoC container. Any one chart that
                    // lists both From and To among its companies is enough: a chart of A, B and C
                    // accepts a payment from A to C.
                    var chart = MiroLin.BL.IocContainer.Get<IIntercoChartRepository>().Queryable.
                        FirstOrDefault(x => x.Companies.Any(c => c.Cmp.Id == payment.From.Id)
                            && x.Companies.Any(c => c.Cmp.Id == payment.To.Id));

                    if (chart == null)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ValidationErrChartNotExist);
                    }
                }

                return result;
            });
        }
    }
}
