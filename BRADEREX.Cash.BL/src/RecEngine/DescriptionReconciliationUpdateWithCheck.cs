/*
 * Implements the reconciliation step keyed DescriptionReconciliationCheck, which copies a bank
 * transaction's Description onto a cash flow. Check passes only when the bank transactions share
 * one description. Otherwise it fails with a localized message naming the CashFlow Description
 * field. Update then performs the copy.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class DescriptionReconciliationUpdateWithCheck : IReconciliationUpdateWithCheck
    {
        public const string STATIC_KEY = "DescriptionReconciliationCheck";

        public string Key => STATIC_KEY;

        public bool IsSingleCall => true;

        public CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow> entities2)
        {
            Expression<Func<CashFlow, string>> descriptionPath = t => t.Description;
            var pathInfo = new PropertyPathInfo(descriptionPath);
            // Only entities1 is inspected. For example, an empty set or descriptions "A","A" count
            // at most one distinct value and pass, while "A","B" fail.
            if (entities1.Select(t => t.Description).Distinct().Count() <= 1) {
                return new CheckResult(true);
            }
            return new CheckResult(false, SR.Val_ImpossibleToUpdateFieldByCopyScheme(LocalizationHelper.GetPropertyCaption(pathInfo, false, -1, -1), LocalizationHelper.GetEntityCaption(typeof(CashFlow))));
        }

        public CheckResult Update(RcnBnkFlowResult res, BankTransaction entity1, CashFlow entity2)
        {
            if (entity1 == null) {
                throw new ArgumentNullException(nameof(entity1));
            }
            if (entity2 == null) {
                throw new ArgumentNullException(nameof(entity2));
            }

            // The target is overwritten without comparison, and success is always reported once
            // both arguments are non-null.
            entity2.Description = entity1.Description;

            return new CheckResult(true);
        }
    }
}
