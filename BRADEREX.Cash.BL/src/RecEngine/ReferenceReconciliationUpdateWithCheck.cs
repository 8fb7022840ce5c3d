/*
 * Checks and applies a copy-scheme update of CashFlow.Reference from the bank cheque number. Check
 * passes when the bank transactions share at most one distinct ChequeNB; otherwise it fails with a
 * localized message naming the Reference caption. Update copies entity1.ChequeNB into
 * entity2.Reference.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ReferenceReconciliationUpdateWithCheck : IReconciliationUpdateWithCheck
    {
        public const string STATIC_KEY = "ReferenceNoReconciliationCheck";

        public string Key => STATIC_KEY;

        public bool IsSingleCall => true;

        public CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow> entities2)
        {
            var propInfo = new PropertyPathInfo((CashFlow t) => t.Reference);
            // A null ChequeNB counts as its own value: "A","A" passes, "A",null fails, and an
            // empty collection passes.
            if (entities1.Select(t => t.ChequeNB).Distinct().Count() <= 1)
                return new CheckResult(true);
            return new CheckResult(false, SR.Val_ImpossibleToUpdateFieldByCopyScheme(MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(propInfo), typeof(CashFlow).GetEntityCaption()));
        }

        public CheckResult Update(RcnBnkFlowResult res, BankTransaction entity1, CashFlow entity2)
        {
            if (entity1 == null)
                throw new ArgumentNullException(nameof(entity1));
            if (entity2 == null)
                throw new ArgumentNullException(nameof(entity2));
            entity2.Reference = entity1.ChequeNB;
            return new CheckResult(true);
        }
    }
}
