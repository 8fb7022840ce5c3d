/*
 * Computes how much to move into an account (positive result) or out of it (negative result) under
 * an automatic cash-pooling term. Calculate with a term may first load the authorization limit and
 * write it onto the term. It then either resets the balance to zero or applies the term's
 * balancing-type formula. A non-zero result then runs through align, round and minimum-amount
 * steps in the order the term lists them. The static helpers can also be called on their own with
 * plain numbers.
 */
using System;
using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class ProposalAmountCalculator: IProposalAmountCalculator
    {
        private readonly IBankContractTermRepository _bankContractTermRepo;

        public ProposalAmountCalculator(IBankContractTermRepository bankContractTermRepo)
        {
            _bankContractTermRepo = bankContractTermRepo;
        }

        public decimal Calculate(
            decimal initialBalance,
            AutomaticCashPoolingTerm term,
            DateTime date)
        {
            if (term == null)
            {
                throw new ArgumentNullException(nameof(term));
            }

            decimal proposalAmount;

            // This mutates the term passed in, so the caller and any later call see the loaded
            // values. Example: a limit of 5000 sets DebitTolerance to 5000 and BalanceToRetain to
            // -5000.
            if (term.DebitAmountProvider == DebitAmountProvider.AuthorizationLimit)
            {
                var debitTol = _bankContractTermRepo.GetAuthLimitByAutoCshPoolTerm(term, date);
                term.DebitTolerance = debitTol;
                term.BalanceToRetain = -debitTol;
            }

            // When the tolerances or the retained balance are zero, the whole balance is offset,
            // e.g. a balance of 1200 gives -1200.
            if (ResetBalanceToZeroCondition(term))
            {
                proposalAmount = ResetBalanceToZero(initialBalance);
            }
            else
            {
                proposalAmount = Calculate(
                    initialBalance,
                    term.BalancingType,
                    term.DebitTolerance,
                    term.CreditTolerance,
                    term.BalanceToRetain);
            }

            // A zero result skips the adjustments, so no transfer is created for an account that
            // needs no balancing.
            if (proposalAmount != 0)
            {
                ApplyAdjustments(ref proposalAmount, term);
            }

            return proposalAmount;
        }

        public static decimal Calculate(
            decimal initialBalance,
            BalancingType balancingType,
            decimal debitTolerance,
            decimal creditTolerance,
            decimal balanceToRetain)
        {
            switch (balancingType)
            {
                case BalancingType.BalancingTolerance:
                    return CalculateByBalancingTolerance(initialBalance, debitTolerance, creditTolerance);

                case BalancingType.BalanceToRetain:
                    return CalculateByBalanceToRetain(initialBalance, balanceToRetain);

                default:
                    throw new ArgumentException("Unknown balancing type");
            }
        }

        /// <summary>
        /// Example with debit tolerance 1000 and credit tolerance 2000: a balance of -1500 gives
        /// 500 in; -800 gives 0; 2500 gives -500 out; 1500 gives 0. A balance of exactly 0 falls to
        /// the else-if and yields 0, because the credit tolerance is never negative.
        /// </summary>
        public static decimal CalculateByBalancingTolerance(
            decimal initialBalance, 
            decimal debitTolerance, 
            decimal creditTolerance)
        {
            if (debitTolerance < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(debitTolerance));
            }

            if (creditTolerance < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(creditTolerance));
            }

            var proposalAmount = 0m;

            if (initialBalance < 0)
            {
                if (Math.Abs(initialBalance) > debitTolerance)
                {
                    proposalAmount = Math.Abs(initialBalance) - debitTolerance;
                }
            }

            else if (initialBalance > creditTolerance)
            {
                proposalAmount = creditTolerance - initialBalance;
            }

            return proposalAmount;
        }

        /// <summary>
        /// Example with 1000 to retain: a balance of 1500 gives -500 and a balance of 200 gives
        /// 800.
        /// </summary>
        public static decimal CalculateByBalanceToRetain(decimal initialBalance, decimal balanceToRetain)
        {
            return balanceToRetain - initialBalance;
        }

        /// <summary>
        /// Raises small transfers to at least the alignment size while keeping their sign; larger
        /// ones pass unchanged. Debit alignment applies to negative amounts and credit alignment to
        /// positive ones. Example with alignment 100: -40 becomes -100, 30 becomes 100, and -150
        /// stays.
        /// </summary>
        public static decimal Align(decimal proposalAmount, decimal debitAlignment, decimal creditAlignment)
        {
            if (debitAlignment < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(debitAlignment));
            }

            if (creditAlignment < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(creditAlignment));
            }

            if (proposalAmount == 0)
            {
                return 0;
            }

            if (proposalAmount < 0)
            {
                if (Math.Abs(proposalAmount) < debitAlignment)
                {
                    proposalAmount = -debitAlignment;
                }
            }

            else if (proposalAmount < creditAlignment)
            {
                proposalAmount = creditAlignment;
            }

            return proposalAmount;
        }

        /// <summary>
        /// Drops transfers whose magnitude is below the minimum for their direction. Example with
        /// both minimums at 50: -40 and 45 become 0, while -60 stays. A zero input stays zero.
        /// </summary>
        public static decimal ApplyMinimumTransferAmounts(
            decimal proposalAmount, 
            decimal minTrAmountDebit,
            decimal minTrAmountCredit)
        {
            if (minTrAmountDebit < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(minTrAmountDebit));
            }

            if (minTrAmountCredit < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(minTrAmountCredit));
            }

            if (proposalAmount < 0)
            {
                if (Math.Abs(proposalAmount) < minTrAmountDebit)
                {
                    proposalAmount = 0;
                }
            }

            else if (proposalAmount < minTrAmountCredit)
            {
                proposalAmount = 0;
            }

            return proposalAmount;
        }

        /// <summary>
        /// Cent leaves the amount as it is. Every other named unit rounds to a multiple of that
        /// unit, and an unlisted value throws.
        /// </summary>
        public static decimal Round(decimal proposalAmount, Roundup roundup)
        {
            switch (roundup)
            {
                case Roundup.Unit:
                    proposalAmount = Round(proposalAmount, 1);
                    break;

                case Roundup.Tens:
                    proposalAmount = Round(proposalAmount, 10);
                    break;

                case Roundup.Hundreds:
                    proposalAmount = Round(proposalAmount, 100);
                    break;

                case Roundup.Thousands:
                    proposalAmount = Round(proposalAmount, 1000);
                    break;

                case Roundup.Millions:
                    proposalAmount = Round(proposalAmount, 1000000);
                    break;

                case Roundup.Cent:
                    return proposalAmount;

                default:
                    throw new ArgumentException("Unknown roundup");
            }

            return proposalAmount;
        }

        /// <summary>
        /// Steps run in the term's list order, so the order changes the result. With Tens rounding
        /// and minimum 50, an amount of 45 rounds to 50 and passes if Round comes first, but
        /// becomes 0 if Compare comes first. An empty list returns the amount unchanged, and a
        /// repeated option runs again.
        /// </summary>
        private static void ApplyAdjustments(ref decimal proposalAmount, AutomaticCashPoolingTerm term)
        {
            foreach (var checkOptionsOrdered in term.CheckOptionsOrdered)
            {
                switch (checkOptionsOrdered)
                {
                    case CheckOptions.Align:
                        proposalAmount = Align(proposalAmount, term.AmountAlignmentDebit, term.AmountAlignmentCredit);
                        break;

                    case CheckOptions.Round:
                        proposalAmount = Round(proposalAmount, term.Roundup);
                        break;

                    case CheckOptions.Compare:
                        proposalAmount = ApplyMinimumTransferAmounts(
                            proposalAmount, 
                            term.MinTrAmountDebit, 
                            term.MinTrAmountCredit);
                        break;

                    default:
                        throw new ArgumentException("Unknown check option");
                }
            }
        }

        /// <summary>
        /// Math.Ceiling rounds toward positive infinity, so positive amounts grow and negative ones
        /// shrink in magnitude. With 100: 1234 gives 1300, and -1234 gives -12.34, which ceils to
        /// -12 and so -1200.
        /// </summary>
        private static decimal Round(decimal proposalAmount, int round)
        {
            return Math.Ceiling(proposalAmount / round) * round;
        }

        private static decimal ResetBalanceToZero(decimal initialBalance)
        {
            return -initialBalance;
        }

        /// <summary>
        /// Uses the term's values after any authorization-limit load. A limit of 0 counts toward a
        /// reset only when the credit tolerance is also 0.
        /// </summary>
        private static bool ResetBalanceToZeroCondition(AutomaticCashPoolingTerm term)
        {
            switch (term.BalancingType)
            {
                case BalancingType.BalancingTolerance:
                    return term.DebitTolerance == 0 && term.CreditTolerance == 0;

                case BalancingType.BalanceToRetain:
                    return term.BalanceToRetain == 0;

                default:
                    throw new ArgumentException("Unknown balancing type");
            }
        }
    }
}
