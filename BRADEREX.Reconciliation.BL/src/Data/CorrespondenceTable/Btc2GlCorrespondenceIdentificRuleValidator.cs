/*
 * Checks an identification rule before it is saved. Correspondence must be set. In business-logic
 * validation only, the rule fails with Val_CorrespondenceWithConditionExists when the repository's
 * CheckExisting finds another rule with the same condition and flag.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    /// <summary>
    /// Валидатор компонента Btc2GlCorrespondences
    /// </summary>
    public class Btc2GlCorrespondenceIdentificRuleValidator : ValidationDefEx<Btc2GlCorrespondenceIdentificRule>
    {
        public Btc2GlCorrespondenceIdentificRuleValidator()
        {
            // CheckExisting reads Correspondence.IsForArAndMr, so the duplicate check relies on
            // this field being present.
            Define(t => t.Correspondence).NotNullable();

            

            ValidateInstance.ByForBusinessLogicOnly((bmt, validationContext) =>
            {
                var isValid = true;

                var rep = IocContainer.Get<IBtc2GlCorrespondenceIdentificRuleRepository>();
                if (rep.CheckExisting(bmt))
                {
                    isValid = false;
                    validationContext.AddInvalid(SR.Val_CorrespondenceWithConditionExists);
                }
                return isValid;
            });
        }
    }
}
