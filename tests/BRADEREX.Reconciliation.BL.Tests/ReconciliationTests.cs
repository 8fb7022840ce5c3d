using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.RecEngine;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Nothing sets it, so code asking for the current request gets null.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        /// <summary>
        /// Left empty: no SBy filters are set up.
        /// </summary>
        public override void ReInitializeSBy() { }
        /// <summary>
        /// Any call fails, so code that needs a context token cannot run here unnoticed.
        /// </summary>
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The Reconciliation module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public class ReconciliationTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Per-thread lifestyles, since each test runs its scope on the test thread.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Reconciliation.BL");
            Model.InitializeContainer();
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>
        /// Both type arguments must be written at each call, since TId appears only in the
        /// constraints and cannot be inferred.
        /// </summary>
        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> =>
            IocContainer.Get<IRepository<T, TId>>().Update(entity);

        /// <summary>A bank account reconciled against one ledger account, with a bank entry and a book entry of the amount.</summary>
        private static (BnkStatement bnk, GlStatement gl) BankAndBookEntries(decimal bankAmount, decimal bookAmount)
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // Reuses EUR if present, else creates it with 2 decimals.
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            var company = new Company { Code = "C" + tag, Description = "Company " + tag };
            // The company is saved together with its Company2Rec extender, whose Master is the
            // company.
            IocContainer.Get<IRepository<Company, int>>().Update(new EntityWithExtenders<Company, int> { Entity = company }.AddExtender(new Company2Rec { Master = company }));
            var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
            var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = bank });
            var account = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur };
            // Kept in a variable: the ledger account's extender points to it, and the bank entry
            // is booked on it.
            var acc2Rec = new Account2Rec { Master = account };
            IocContainer.Get<IRepository<Account, long>>().Update(new EntityWithExtenders<Account, long> { Entity = account }.AddExtender(acc2Rec));
            var glAccount = new GlAccount { Code = "G" + tag, GlNumber = "512" + tag, Description = "Bank ledger " + tag, AccOwner = company, Currency = eur };
            // Ties the ledger account to the bank account, so the two entries below can be
            // reconciled against each other.
            var glAcc2Rec = new GlAccount2Rec { Master = glAccount, Account = acc2Rec };
            IocContainer.Get<IRepository<GlAccount, long>>().Update(new EntityWithExtenders<GlAccount, long> { Entity = glAccount }.AddExtender(glAcc2Rec));
            // Only the tag's last digits are used: tag "5678901234" gives "T78901234".
            var btc = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag.Substring(4), Description = "Transfer" });
            var glTp = Save<GlType, short>(new GlType { Code = "J" + tag.Substring(4), Description = "Bank journal" });
            var day = new DateTime(2024, 5, 2);
            // The bank entry's amount fills both Amount and TrnAmount on one fixed day.
            var bnk = Save<BnkStatement, long>(new BnkStatement { Account = acc2Rec, StatementTp = btc, Amount = bankAmount, TrnAmount = bankAmount, TrnCurrency = eur, TrnDate = day, ValueDate = day, Description = "Incoming " + tag });
            // The book entry is a debit of the given amount on the same day.
            var gl = Save<GlStatement, long>(new GlStatement { Account = glAcc2Rec, GlTp = glTp, Amount = bookAmount, TrnAmount = bookAmount, TrnCurrency = eur, IsDebit = true, TrnDate = day, ValueDate = day, Description = "Booked " + tag });
            return (bnk, gl);
        }

        /// <summary>A bank credit enters the bank account's balance; the reconciled part stays empty until it is reconciled.</summary>
        [TestMethod]
        public void BankEntry_EntersAccountBalance()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (bnk, _) = BankAndBookEntries(100m, 100m);
                // The latest balance of the bank entry's account.
                var balance = IocContainer.Get<IAccountBalanceRepository>().GetLastBalance(bnk.Account.Id, true);

                // The 100 credit is in the current balance, nothing is reconciled, and Inited
                // stays false.
                Assert.AreEqual(100m, balance.CurrentBalance);
                Assert.AreEqual(0m, balance.ReconciledBalance);
                Assert.IsFalse(balance.Inited);
            }
        }

        /// <summary>Manual reconciliation: a bank entry and a book entry of the same amount become one result, both read back reconciled; amounts apart beyond the (absent) limit are refused.</summary>
        [TestMethod]
        public void ManualReconciliation_PairsBankAndBookEntry()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRcnRcnResultBaseRepository>();
                var (bnk, gl) = BankAndBookEntries(100m, 100m);
                // Each side is named by id and version, and the reconciliation is dated the next
                // day.
                var res = repo.ValidateAndReconcileStatements(new[] { new IdVerPair<long> { Id = bnk.Id, Ver = bnk.Ver } }, new[] { new IdVerPair<long> { Id = gl.Id, Ver = gl.Ver } }, new DateTime(2024, 5, 3));

                // Exactly one result with this id, of type Reconciliation, with the bank entry on
                // side 1 and the book entry on side 2.
                Assert.AreEqual(1, repo.Queryable.Count(r => r.Id == res.Id && r.ResTp == RcnType.Reconciliation && r.Entities1.Any(l => l.Ent.Id == bnk.Id) && r.Entities2.Any(l => l.Ent.Id == gl.Id)));
                Assert.AreEqual(ReconciledEntityState.Reconciled, IocContainer.Get<IRepository<BnkStatement, long>>().Queryable.Where(e => e.Id == bnk.Id).Select(e => e.RecState).Single());
                Assert.AreEqual(ReconciledEntityState.Reconciled, IocContainer.Get<IRepository<GlStatement, long>>().Queryable.Where(e => e.Id == gl.Id).Select(e => e.RecState).Single());

                // 100 against 90, with no limit set up, must fail.
                var (bnk2, gl2) = BankAndBookEntries(100m, 90m);
                // ThrowsExactly fails on a subclass of ValidationException too.
                Assert.ThrowsExactly<ValidationException>(() => repo.ValidateAndReconcileStatements(new[] { new IdVerPair<long> { Id = bnk2.Id, Ver = bnk2.Ver } }, new[] { new IdVerPair<long> { Id = gl2.Id, Ver = gl2.Ver } }, new DateTime(2024, 5, 3)));
            }
        }

        private class StatsRepo : RcnEngineStatisticsBaseRepositoryRec
        {
            /// <summary>
            /// Calls the counter updates directly on one empty stat, with zero DbRequests, as
            /// making and then undoing the result.
            /// </summary>
            public RcnEngineStat RecThenUnrec(RcnBnkGlResult res)
            {
                var stat = new RcnEngineStat();
                UpdateRecCounters(res, stat, new DbRequests(0, 0));
                UpdateUnrecCounters(res, stat, new DbRequests(0, 0));
                return stat;
            }
        }

        /// <summary>Undoing a cancel proposition takes back the proposition counters its making added and leaves the cancel counters alone.</summary>
        [TestMethod]
        public void EngineStats_UnrecOfCancelProposition_UndoesItsCounters()
        {
            using (IocContainer.BeginScope())
            {
                // A cancel proposition with one entity on the bank side.
                var res = new RcnBnkGlResult { ResTp = RcnType.CancellProposition };
                res.Entities1.Add(new RcnBnkGl2Bnk { Result = res });
                var stat = new StatsRepo().RecThenUnrec(res);

                // After the rec and unrec calls, all four counters are back at zero.
                Assert.AreEqual((0L, 0L, 0L, 0L), (stat.PreCncl1Results, stat.PreCnclEnt1, stat.Cncl1Results, stat.CnclEnt1));
            }
        }
    }
}
