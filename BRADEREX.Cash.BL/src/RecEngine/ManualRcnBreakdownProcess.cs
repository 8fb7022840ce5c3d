/*
 * Implements the breakdown mode of manual reconciliation, where bank transactions are matched
 * against two or more cash flows. DoPrerecValidation adds critical errors unless all bank
 * transactions share direction, amount sign and BTC, and all cash flows match the first
 * transaction's direction and sign. After reconciliation, OnReconciled calls
 * AdjustWeightedAmounts. It spreads any gap between the signed totals across the cash flows in
 * proportion to their amounts, puts the rounding remainder on a target cash flow (the last by
 * default), then resets transaction-currency amounts and calls
 * UpdateTransactionAmountsAndCurrency.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.RecEngine
{
    internal sealed class ManualRcnBreakdownProcess : ManualBaseRcnProcessWithCopyScheme
    {
        public ManualRcnBreakdownProcess(IManualRcnProcessBaseBuilderWithCopyScheme builder)
            : base(builder, ManRecMode.Breakdown)
        {
            // A null builder goes through to the base constructor; any other builder must be a
            // ManualRcnBreakdownProcessBuilder.
            if (builder is ManualRcnBreakdownProcessBuilder == false && builder != null)
                throw new ArgumentException("Wrong type", nameof(builder));
        }

        /// <summary>
        /// A new list of checks is built on each call.
        /// </summary>
        protected override IEnumerable<IReconciliationBase> GetCopySchemeChecks()
        {
            return new List<IReconciliationBase>() {
                new NumberReconciliationUpdateWithCheck(),
                new ReferenceReconciliationUpdateWithCheck(),
                new SepaReconciliationCheck(),
                new UDFsReconciliationCheck()
            };
        }

        public override void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            string BankTransactionCaption() => LocalizationHelper.GetEntityCaption(typeof(BankTransaction));

            base.DoPrerecValidation(ent1List, ent2List);
            // First() throws if ent1List is empty; every check below compares against this first
            // transaction.
            BankTransaction firstBt = ent1List.First();

            if (ent1List.Any(t => t.IsDebit != firstBt.IsDebit))
            {
                CriticalErrors.Add(SR.Val_FieldOfEntityMustBeSame(SR.Val_Direction, BankTransactionCaption()));
            }
            // Cash flows are compared with the first bank transaction's direction, not with each
            // other.
            if (ent2List.Any(t => t.IsDebit != firstBt.IsDebit))
            {
                CriticalErrors.Add(SR.ValidationAllStatementsMustHaveSameDirection);
            }

            // Zero matches either sign, so only strictly positive against strictly negative counts
            // as different: 0 and -5 pass, 3 and -5 fail.
            bool different(decimal t, decimal u)
            {
                return (t < 0 && u > 0) || (t > 0 && u < 0);
            }

            if (ent1List.Any(t => different(firstBt.Amount, t.Amount)))
            {
                CriticalErrors.Add(SR.ValidationAllStatementsMustHaveSameAmounSign);
            }
            if (ent2List.Any(t => different(firstBt.Amount, t.Amount)))
            {
                CriticalErrors.Add(SR.ValidationAllStatementsMustHaveSameAmounSign);
            }

            if (ent1List.Any(t => t.BTC != firstBt.BTC))
            {
                CriticalErrors.Add(SR.Val_FieldOfEntityMustBeSame(LocalizationHelper.GetPropertyCaption(typeof(BankTransaction), nameof(BankTransaction.BTC)), BankTransactionCaption()));
                
            }
            // Breakdown needs at least two cash flows, whatever the number of bank transactions.
            if (ent2List.Count < 2)
            {
                CriticalErrors.Add(SR.BreakdownForMoreThan1CF);
            }
        }

        /// <summary>
        /// Totals are signed, with debits negative. Example: one bank transaction of 100.01 credit
        /// and two credit cash flows of 50 each gives a diff of 0.01. Each share is 0.005, rounded
        /// away from zero to 0.01, so remainedSum is 0.02. The target then receives -0.01, leaving
        /// 50.01 and 50.00.
        /// </summary>
        public void AdjustWeightedAmounts(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List, CashFlow target)
        {
            decimal totalAmountAbs1 = ent1List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
            decimal totalAmountAbs2 = ent2List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));

            if (totalAmountAbs1 != totalAmountAbs2)
            {
                decimal diff = totalAmountAbs1 - totalAmountAbs2;
                
                decimal remainedSum = 0;
                // With a zero signed cash-flow total no proportional share exists, so the whole
                // diff falls to the target below.
                if (totalAmountAbs2 != 0)
                {
                    foreach (CashFlow cf in ent2List)
                    {
                        int signMult = cf.IsDebit ? -1 : 1;
                        // The share is computed in signed terms and multiplied back by signMult,
                        // so a debit flow's stored amount moves in the right direction.
                        decimal adjustment = Math.Round(diff * cf.Amount * signMult / totalAmountAbs2, 2, MidpointRounding.AwayFromZero);
                        cf.Amount += adjustment * signMult;
                        remainedSum += adjustment;
                    }
                }

                if (remainedSum != diff)
                {
                    // The leftover, converted to the target's sign convention, absorbs rounding so
                    // the totals meet exactly.
                    target.Amount += (diff - remainedSum) * (target.IsDebit ? -1 : 1);
                }

                totalAmountAbs1 = ent1List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));
                totalAmountAbs2 = ent2List.Sum(t => t.Amount * (t.IsDebit ? -1 : 1));

                // Totals are recomputed from the entities themselves, and any remaining mismatch
                // raises BLException.
                if (totalAmountAbs1 != totalAmountAbs2)
                {
                    throw new BLException("Amounts are different after adjusting");
                }
            }


            // Runs even when no adjustment was needed. TrnAmount is converted through a quote only
            // when the transaction currency differs from the account master's currency.
            foreach (CashFlow cf in ent2List)
            {
                if (cf.TrnCurrency != cf.Account.Master.Currency)
                {
                    QuotationPlace quotationPlace = GetQuotationPlaceRec(cf.Account.Master, cf.TrnCurrency.Id, cf.IsDebit, cf.TrnDate, out CurrencyRateQuote rateQuote);
                    cf.TrnAmount = CalcTrnAmountInOtherCurrency(rateQuote, cf.Amount);
                    cf.QuotationPlace = quotationPlace;
                }
                else
                {
                    cf.TrnAmount = cf.Amount;
                }
            }

            UpdateTransactionAmountsAndCurrency(ent1List, ent2List);
        }

        public void AdjustWeightedAmounts(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            // The last cash flow takes the rounding remainder; Last() throws on an empty list.
            AdjustWeightedAmounts(ent1List, ent2List, ent2List.Last());
        }

        public override void OnReconciled(Setup.ICashDiscrepancyLimitRepository discLimitRepo, RcnBnkFlowResult res, DateTime? rcnDate, bool acceptPreReconciled)
        {
            // Each result entry is unwrapped to its Ent, and the lists are rebalanced.
            AdjustWeightedAmounts(res.Entities1.Select(t => t.Ent).ToList(), res.Entities2.Select(t => t.Ent).ToList());
        }
    }


}
