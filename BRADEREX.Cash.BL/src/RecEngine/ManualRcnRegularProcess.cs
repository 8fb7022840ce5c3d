/*
 * Runs regular manual reconciliation with a copy scheme that checks number, description,
 * reference, SEPA and UDF fields. The constructor rejects builders of another type but passes null
 * through to the base. Validation adds a direction error only for a one-to-one match. After
 * reconciliation, any discrepancy is folded into the single cash flow and its transaction amount
 * or quotation data is updated. Transaction amounts and currency are then updated for all
 * entities.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.RecEngine
{
    public sealed class ManualRcnRegularProcess : ManualBaseRcnProcessWithCopyScheme
    {
        public ManualRcnRegularProcess(IManualRcnProcessBaseBuilderWithCopyScheme builder) : base(builder,
            ManRecMode.Regular)
        {
            if (builder is ManualRcnRegularProcessBuilder builderReal == false && builder != null)
            {
                throw new ArgumentException("Wrong type", nameof(builder));
            }
        }

        protected override IEnumerable<IReconciliationBase> GetCopySchemeChecks()
        {
            return new List<IReconciliationBase>(1)
            {
                new NumberReconciliationUpdateWithCheck(),
                new DescriptionReconciliationUpdateWithCheck(),
                new ReferenceReconciliationUpdateWithCheck(),
                new SepaReconciliationCheck(),
                new UDFsReconciliationCheck()
            };
        }

        public override void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List)
        {
            base.DoPrerecValidation(ent1List, ent2List);

            var bt = ent1List.First();
            var cf = ent2List.First();
            if (bt == null || cf == null)
                return;

            // When either side has several items, direction is not compared here; it is compared
            // only in the one-to-one case.
            if (ent1List.Count == 1 && ent2List.Count == 1 && bt.IsDebit != cf.IsDebit)
            {
                CriticalErrors.Add(SR.ValidationAllStatementsMustHaveSameDirection);
            }
        }

        public override void OnReconciled(ICashDiscrepancyLimitRepository discLimitRepo, RcnBnkFlowResult? res,
            DateTime? rcnDate, bool acceptPreReconciled)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));

            // Only a single cash flow can absorb a discrepancy, and more than one raises a
            // validation error.
            if (res.Discrepancy != decimal.Zero)
            {
                if (res.Entities2.Count > 1)
                    throw new ValidationException(
                        SR.Val_RecWithDiscIsNotSupported(LocalizationHelper.GetEntityCaption(typeof(CashFlow))));
                var cf = res.Entities2.First().Ent!;
                // The discrepancy's sign is flipped for a debit cash flow. Example: a non-debit
                // discrepancy of 5 adds 5 to a credit cash flow and subtracts 5 from a debit one.
                cf.Amount += res.Discrepancy * (res.IsDiscrepancyDebit ? -1 : 1) * (cf.IsDebit ? -1 : 1);
                if (cf.Account.Master.Currency.Id != cf.TrnCurrency.Id)
                {
                    var quotePlace = GetQuotationPlaceRec(cf.Account.Master, cf.TrnCurrency.Id,
                        cf.IsDebit, cf.TrnDate, out var quote);
                    cf.TrnAmount = CalcTrnAmountInOtherCurrency(quote, cf.Amount);
                    cf.QuotationPlace = quotePlace;
                }
                else
                {
                    // The same currency needs no quote, so the quotation place and rate date are
                    // cleared.
                    cf.QuotationPlace = null;
                    cf.RateDate = null;
                }
            }

            var entities1 = res.Entities1.Select(e => e.Ent!).ToList();
            var entities2 = res.Entities2.Select(e => e.Ent!).ToList();
            UpdateTransactionAmountsAndCurrency(entities1, entities2);
        }
    }
}
