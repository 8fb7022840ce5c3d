/*
 * Runs the keep mode of manual reconciliation, where one chosen target cash flow absorbs the
 * difference between the bank transactions and the cash flows. The constructor requires a
 * ManualRcnKeepProcessBuilder with a non-zero target id. Validation adds errors when the bank
 * transactions differ in direction or when fewer than two cash flows are selected. After
 * reconciliation the target is found in the result by id, and its amount is reset so the signed
 * sums balance. The shared transaction amount and currency update then runs.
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

namespace BRADEREX.Cash.BL.RecEngine
{
    internal sealed class ManualRcnKeepProcess : ManualBaseRcnProcessWithCopyScheme
    {
        private readonly long? _targetCfId;

        public ManualRcnKeepProcess(IManualRcnProcessBaseBuilderWithCopyScheme builder) : base(builder, ManRecMode.Keep)
        {
            ManualRcnKeepProcessBuilder? builderReal = builder as ManualRcnKeepProcessBuilder;
            if (builderReal == null)
            {
                throw new ArgumentException("Wrong type", nameof(builder));
            }

            // A zero id is rejected. The stored id is later matched against the reconciled cash
            // flows in OnReconciled.
            if (builderReal.TargetCfId == 0)
            {
                throw new ArgumentException("Target cf id can not be null");
            }

            _targetCfId = builderReal.TargetCfId;
        }

        protected override IEnumerable<IReconciliationBase> GetCopySchemeChecks()
        {
            return new List<IReconciliationBase>()
            {
                new NumberReconciliationUpdateWithCheck(),
                new ReferenceReconciliationUpdateWithCheck(),
                new SepaReconciliationCheck(),
                new UDFsReconciliationCheck()
            };
        }

        public override void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List)
        {
            string BankTransactionCaption() => LocalizationHelper.GetEntityCaption(typeof(BankTransaction));
            base.DoPrerecValidation(ent1List, ent2List);

            // The list must not be empty because First is taken, and every other transaction must
            // share that transaction's IsDebit value.
            var firstBt = ent1List.First();
            if (ent1List.Any(t => t.IsDebit != firstBt.IsDebit))
            {
                CriticalErrors.Add(SR.Val_FieldOfEntityMustBeSame(SR.Val_Direction, BankTransactionCaption()));
            }

            if (ent2List.Count < 2)
            {
                CriticalErrors.Add(SR.KeepForMoreThan1CF);
            }
        }

        public void AdjustAmounts(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List, CashFlow target)
        {
            // Signed sums count debits as negative and credits as positive, so mixed directions
            // net out.
            decimal sumTnxAmountWithSign = ent1List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
            decimal sumCfAmountWithSign = ent2List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
            if (sumTnxAmountWithSign != sumCfAmountWithSign)
            {
                decimal sumOtherCf = 0;
                foreach (CashFlow cf in ent2List)
                {
                    if (!cf.Equals(target))
                    {
                        sumOtherCf += cf.Amount * (cf.IsDebit ? -1 : 1);
                    }
                }

                // The target gets whatever amount makes the cash-flow total equal the bank total.
                // Example: a 100 credit transaction, a 60 credit cash flow and a 30 credit target
                // give sumOtherCf 60 and a new target amount of 40. A debit target would store
                // -40, whose signed contribution is again +40.
                var newAmount = sumTnxAmountWithSign - sumOtherCf;
                target.Amount = newAmount * (target.IsDebit ? -1 : 1);
                // For a foreign transaction currency, a quote for the account's master currency,
                // direction and date converts the new amount. Otherwise the transaction amount
                // simply mirrors it.
                if (!Equals(target.TrnCurrency, target.Account.Master.Currency))
                {
                    var quotePlace = GetQuotationPlaceRec(target.Account.Master, target.TrnCurrency.Id,
                        target.IsDebit, target.TrnDate, out var quote);
                    target.TrnAmount = CalcTrnAmountInOtherCurrency(quote, target.Amount);
                    target.QuotationPlace = quotePlace;
                }
                else
                {
                    target.TrnAmount = target.Amount;
                }

                // sanity check
                sumTnxAmountWithSign = ent1List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
                sumCfAmountWithSign = ent2List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
                // If the recomputed totals still differ, the method throws rather than leave the
                // amounts unbalanced.
                if (sumTnxAmountWithSign != sumCfAmountWithSign)
                {
                    throw new BLException("Amounts are different after adjusting");
                }
            }

            // Runs whether or not an adjustment was needed.
            UpdateTransactionAmountsAndCurrency(ent1List, ent2List);
        }

        public override void OnReconciled(ICashDiscrepancyLimitRepository discLimitRepo, RcnBnkFlowResult? res,
            DateTime? rcnDate, bool acceptPreReconciled)
        {
            // res is dereferenced without a null check. A target missing from the result is
            // reported as an error, and no amounts are changed.
            RcnBnkFlow2Flow? cfToUpdateAmount =
                res!.Entities2.FirstOrDefault(t => t.Ent!.Id == _targetCfId);

            if (cfToUpdateAmount == null)
            {
                CriticalErrors.Add(SR.Val_TargetCashFlowNotFound);
                return;
            }

            AdjustAmounts(res.Entities1.Select(t => t.Ent!).ToList(),
                res.Entities2.Select(t => t.Ent!).ToList(), cfToUpdateAmount.Ent!);
        }
    }
}
