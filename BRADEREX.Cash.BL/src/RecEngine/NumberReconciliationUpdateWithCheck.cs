/*
 * Checks and applies a copy-scheme update of CashFlow.Number. Check allows the update only when at
 * most one cash flow is involved; otherwise it fails with a localized message naming the Number
 * caption and the CashFlow entity. Update sets Number to the count of bank-side entities in the
 * result.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class NumberReconciliationUpdateWithCheck : IReconciliationUpdateWithCheck
    {
        public const string STATIC_KEY = "NumberReconciliationCheck";

        public string Key => STATIC_KEY;

        public bool IsSingleCall => true;

        public CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow> entities2)
        {
            if (entities2 == null)
                throw new ArgumentNullException(nameof(entities2));
            // The property path is used only to get the caption for the failure message.
            var propInfo = new PropertyPathInfo((CashFlow t) => t.Number);
            // Zero or one cash flow passes; two or more fail.
            if (entities2.Count <= 1)
                return new CheckResult(true);
            return new CheckResult(false, SR.Val_ImpossibleToUpdateNumber(MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(propInfo), typeof(CashFlow).GetEntityCaption()));
        }

        public CheckResult Update(RcnBnkFlowResult res, BankTransaction entity1, CashFlow entity2)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));
            if (entity2 == null)
                throw new ArgumentNullException(nameof(entity2));
            // For example, a result holding three bank transactions sets Number to 3.
            entity2.Number =  (res.Entities1.Count);
            return new CheckResult(true);
        }
    }
}
