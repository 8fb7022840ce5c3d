/*
 * A test database initializer that plugs into the IDBInitializer contract and declares the
 * general-setup initializer as its one dependency. Its entry points for metadata and UI test data
 * do no work, and the example-data entry point only calls PopulateTestData, whose body is empty.
 * Two private builders assemble sample financing deals from repositories resolved through
 * IocContainer. Each looks up the DER1 and DED1 flow codes, saves a new transaction type wired to
 * them, reads a currency and parties, and saves a straight loan or a term borrowing that
 * references that type. Two generic helpers fill payment schedule rows with a fixed rate and day
 * count.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Modularity;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Test
{
    public class DBInitializerDITests : IDBInitializer
    {
        /// <summary>
        /// Yields exactly one type, so anyone enumerating it gets DBInitializerGS as the only
        /// prerequisite; the iterator is lazy and runs only when enumerated.
        /// </summary>
        public IEnumerable<Type> DependsOn
        { get { yield return typeof(BRADEREX.GeneralSetup.BL.Modularity.DBInitializerGS); } }

        /// <summary>
        /// Accepts the previous metadata version but ignores it, so any value, including null, has
        /// no effect.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {
        }

        public void InitDataExample()
        {
            PopulateTestData();
        }

        public void InitDataUITest()
        {
        }

        /// <summary>
        /// The body is empty, so InitDataExample writes no data.
        /// </summary>
        private static void PopulateTestData()
        {
        }

        /// <summary>
        /// Builds a one-year straight loan of 10,000,000 at a fixed rate of 15. It creates the
        /// TEST_LOAN type, picks two distinct parties and an account for each, and saves the loan
        /// through the StraightLoan repository.
        /// </summary>
        private static void PopulateTestStraightLoanWithScheduleData()
        {
            // prepare short term transaction type
            var flowCodes = IocContainer.Get<IRepository<FlowCode, int>>();
            // FirstOrDefault returns null when no flow code matches, and that null is then stored
            // in the bank flow data below.
            var flw_der1 = flowCodes.Queryable.FirstOrDefault(x => x.Code == "DER1");
            var flw_ded1 = flowCodes.Queryable.FirstOrDefault(x => x.Code == "DED1");

            // Initial and InterestsCredit use DER1, while Amortization and InterestsDebit use
            // DED1.
            var trnType = new DITransactionType()
            {
                Code = "TEST_LOAN",
                Description = "Test short term loan transaction",
                Category = DITransactionCategory.Financing,
                SubCategory = DITransactionSubCategory.StraightLoan,
                BankFlows = new TrnTypeBankFlows()
                {
                    Initial = new BankFlowData() { Flw = flw_der1 },
                    Amortization = new BankFlowData() { Flw = flw_ded1 },
                    InterestsCredit = new BankFlowData() { Flw = flw_der1 },
                    InterestsDebit = new BankFlowData() { Flw = flw_ded1 }
                }
            };
            // The type goes to its repository before the loan is built, and the loan's GeneralInfo
            // points at this same instance.
            IocContainer.Get<IRepository<DITransactionType, int>>().Update(trnType);

            // The currency is read by the key GBP without eager loading and becomes the loan's
            // TrnCcy.
            var ccy_eur = IocContainer.Get<IRepository<Currency, string>>().Get("GBP", EagerLoadingMode.None);

            DateTime startDate = new DateTime(2019, 4, 10);

            // sideA is the first company, and sideB is the first party whose Id differs from it,
            // so when both are found they are different records.
            var sideA = IocContainer.Get<IRepository<Company2DI, int>>().Queryable.FirstOrDefault();
            var sideB = IocContainer.Get<IRepository<PartyBase2DI, int>>().Queryable.FirstOrDefault(x => x.Id != sideA.Id);

            var account4sideA = IocContainer.Get<IRepository<Account2DI, long>>().Queryable.FirstOrDefault(x => x.Master.AccOwner.Id == sideA.Id);
            // First, unlike the FirstOrDefault calls above, throws when sideB owns no account; the
            // next line needs that account's Id.
            var account4sideB = IocContainer.Get<IRepository<Account2DI, long>>().Queryable.First(x => x.Master.AccOwner.Id == sideB.Id);
            // Reloads sideB's account through the AccountBase2DI repository by the same Id to fill
            // ExternalAccount, while all three bank accounts use sideA's account.
            var externalAccount = IocContainer.Get<IRepository<AccountBase2DI, long>>().Get(account4sideB.Id, EagerLoadingMode.None);

            var trn = new StraightLoan
            {
                GeneralInfo = new DITransactionGeneralInfo { Type = trnType },
                Participants = new DITransactionParticipants { Company = sideA, Counterparty = sideB },
                Accounts = new TermTransactionAccounts
                {
                    BankAccounts = new TrnBankAccounts { Initial = account4sideA, Interest = account4sideA, Amortization = account4sideA },
                    ExternalAccount = externalAccount
                },
                Properties = new DITransactionProperties
                {
                    CntrvAmount = 10000000,
                    TrnAmount = 10000000,
                    TrnCcy = ccy_eur,
                    TrnDate = startDate,
                    StartDate = startDate,
                    EndDate = startDate.AddYears(1)
                },
                Setup = new ShortTermTransactionSetup(),
                Interests = new TransactionInterests
                {
                    MaturityDates = new TrnInterestMaturityDates
                    {
                        Periodicity = TrnPeriodicity.Bullet,
                        FirstDate = startDate.AddMonths(1)
                    },
                    Rates = new TrnRates
                    {
                        RateType = RateType.Fixed,
                        FixedRate = 15
                    }
                }
            };

            IocContainer.Get<IRepository<StraightLoan, long>>().Update(trn);
        }

        /// <summary>
        /// Builds a one-year term borrowing of 10,000,000 at a fixed rate of 17. Interest and
        /// amortization are both Bullet, each first due one month after the start. Interest uses
        /// Exact_360 for calculation and Exact_365 for accrual. Taxes, fees and one setup payment
        /// are added before the deal is saved.
        /// </summary>
        private static void PopulateTestTermBorrowingWithScheduleData()
        {
            // prepare term transaction type
            var flowCodes = IocContainer.Get<IRepository<FlowCode, int>>();
            var flw_der1 = flowCodes.Queryable.FirstOrDefault(x => x.Code == "DER1");
            var flw_ded1 = flowCodes.Queryable.FirstOrDefault(x => x.Code == "DED1");

            var trnType = new DITransactionType()
            {
                Code = "TEST_BORROW",
                Description = "Test borrowing transaction",
                Category = DITransactionCategory.Financing,
                SubCategory = DITransactionSubCategory.StraightLoan,
                BankFlows = new TrnTypeBankFlows()
                {
                    Initial = new BankFlowData() { Flw = flw_der1 },
                    Amortization = new BankFlowData() { Flw = flw_ded1 },
                    InterestsCredit = new BankFlowData() { Flw = flw_der1 },
                    InterestsDebit = new BankFlowData() { Flw = flw_ded1 }
                }
            };
            IocContainer.Get<IRepository<DITransactionType, int>>().Update(trnType);

            var ccy_eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR", EagerLoadingMode.None);

            DateTime startDate = new DateTime(2019, 4, 10);

            // Company and Counterparty each take the first record of their own repository.
            var trn = new TermBorrowing
            {
                GeneralInfo = new DITransactionGeneralInfo { Type = trnType },
                Participants = new DITransactionParticipants
                {
                    Company = IocContainer.Get<IRepository<Company2DI, int>>().Queryable.FirstOrDefault(),
                    Counterparty = IocContainer.Get<IRepository<PartyBase2DI, int>>().Queryable.FirstOrDefault()
                },
                Properties = new DITransactionProperties
                {
                    CntrvAmount = 10000000,
                    TrnAmount = 10000000,
                    TrnCcy = ccy_eur,
                    TrnDate = startDate,
                    StartDate = startDate,
                    EndDate = startDate.AddYears(1)
                },
                Interests = new TransactionInterests
                {
                    MaturityDates = new TrnInterestMaturityDates
                    {
                        Periodicity = TrnPeriodicity.Bullet,
                        FirstDate = startDate.AddMonths(1),
                        CalcBasis = DayCountBasis.Exact_360,
                        AccrIntBasis = DayCountBasis.Exact_365
                    },
                    Rates = new TrnRates
                    {
                        RateType = RateType.Fixed,
                        FixedRate = (decimal)17.0
                    }
                },
                Amortizations = new TermTrnAmortizations
                {
                    MaturityDates = new TrnMaturityDates
                    {
                        Periodicity = TrnPeriodicity.Bullet,
                        FirstDate = startDate.AddMonths(1)
                    },
                    FictitiousLength = 0
                }
            };
            var tax = new TermBorrowingTax
            {
                Amortization = true,
                Amount = (decimal)10.0,
                Interests = true,
                Tax = false
            };
            trn.Taxes.Add(tax);
            trn.Taxes.Add(tax);
            var fee = new TermBorrowingFee
            {
                Amount = (decimal)10.0
            };
            trn.Fees.Add(fee);
            trn.Fees.Add(fee);
            ((LongTermTransactionSetup<TermBorrowing, TermBorrowingPayment>)trn.Setup).Payments.Add(new TermBorrowingPayment
            {
                PayDate = new DateTime(2019, 4, 10),
                Amount = 10000000,
                Ccy = ccy_eur
            });

            // The payment added just above falls on the start date for 10,000,000 in the same
            // currency, matching TrnAmount. The cast before it throws InvalidCastException if
            // Setup holds any other type.
            IocContainer.Get<IRepository<TermBorrowing, long>>().Update(trn);
        }

        /// <summary>
        /// Creates a schedule row in which TheorDate, MaturityDate and PaymentDate all equal date.
        /// InterestRate is fixed at 17, DaysNumber at 30 and IsInterest at true, while the caller
        /// supplies the AWP, principal, interest, maturity amount and currency.
        /// </summary>
        private static TSchedule GenerateSchedulePayment<TSchedule, TTrn>(DateTime date, decimal awp, decimal principal, decimal interest, decimal maturity, Currency ccy) where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
            where TTrn : Entity<long>, ITrnWithGlobalSchedule<TSchedule>
        {
            // The new() constraint lets the row be created without knowing its concrete schedule
            // type.
            TSchedule schedule = new TSchedule();
            schedule.TheorDate = date;
            schedule.MaturityDate = date;
            schedule.AWP = awp;
            schedule.Principal = principal;
            schedule.Interest = interest;
            schedule.MaturityAmount = maturity;
            schedule.Ccy = ccy;
            schedule.InterestRate = 17;
            schedule.IsInterest = true;
            schedule.DaysNumber = 30;
            schedule.PaymentDate = date;
            return schedule;
        }

        /// <summary>
        /// The long-term variant builds the row through the other overload and then sets
        /// Amortization, the one field that overload does not set.
        /// </summary>
        private static TSchedule GenerateSchedulePayment<TSchedule, TTrn>(DateTime date, decimal awp, decimal principal, decimal amort, decimal interest,
                                                                          decimal maturity, Currency ccy) where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
            where TTrn : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, ITrnWithGlobalSchedule<TSchedule>
        {
            // Only the six-parameter overload accepts six arguments, so this call does not
            // recurse. It compiles because the long-term constraints satisfy the base overload's
            // PaymentScheduleBase and Entity<long> constraints.
            TSchedule schedule = GenerateSchedulePayment<TSchedule, TTrn>(date, awp, principal, interest, maturity, ccy);
            schedule.Amortization = amort;
            return schedule;
        }
    }
}
