/*
 * Rejects a copy-scheme update when the bank transactions hold different values for the same
 * user-defined field. Each transaction is reloaded with its extenders through the repository, and
 * all their UDFs are pooled into one list. Each code's distinct values are then counted, and the
 * first code with more than one value fails the check.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class UDFsReconciliationCheck : IReconciliationCheck
    {
        public const string STATIC_KEY = "UDFsReconciliationCheck";

        public string Key => STATIC_KEY;

        public bool IsSingleCall => true;

        public CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow> entities2)
        {
            if (entities1 == null)
                throw new ArgumentNullException(nameof(entities1));
            IRepository<BankTransaction, long> bankTransactionsRepository  = IocContainer.Get<IRepository<BankTransaction, long>>();
            List<IEntityUDFBase<BankTransaction, long>> bankUDFs = new List<IEntityUDFBase<BankTransaction, long>>();
            
            foreach (BankTransaction entity1 in entities1)
            {
                // This makes one repository call per transaction; a missing entity or a null UDF
                // collection adds nothing.
                var extensions = bankTransactionsRepository.GetWithExtenders(entity1.Id, EagerLoadingMode.FirstLevelRelations)?.UDFs;
                if (extensions != null)
                {
                    bankUDFs.AddRange(extensions);
                }
            }
            // Codes repeat here, once per UDF, so a code may be checked several times; the result
            // is unaffected.
            foreach (string udfCode in bankUDFs.Select(u => u.Code))
            {
                // For example, code "A" holding 1 on one transaction and 2 on another gives 2 and
                // fails; an empty pool passes.
                int diferentValuesCount = bankUDFs.Where(u => u.Code == udfCode).Select(v => v.Value).Distinct().Count();
                if (diferentValuesCount > 1)
                    return new CheckResult(false, SR.Val_ImpossibleToUpdateFieldByCopyScheme(udfCode, typeof(CashFlow).GetEntityCaption()));
            }
            return new CheckResult(true);
        }
    }
}
