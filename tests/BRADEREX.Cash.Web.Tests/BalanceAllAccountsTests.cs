/*
 * Checks that balancing all accounts around a pivot proposes a transfer for an account whose only
 * movement falls before the filter's start date. The first scope stores the shared setup under a
 * per-run tag: currency, company, bank branch, two cash accounts, a balancing transaction type
 * with its debit and credit flow codes, and one earlier credit flow. The second scope opens a
 * fresh container scope, calls the controller with the first account as pivot and reads the
 * proposals it answers. The filter object is built before both scopes and carries the accounts,
 * currency and type from the first scope into the second.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashFlowListTests
    {
        /// <summary>Balancing all accounts on the pivot: an account without a flow on the day has its transfer proposed from its balance
        /// (the call answered 500 Sequence contains no elements: the balances for the day left out an account without a movement on it).</summary>
        [TestMethod]
        public void BalanceAllAccounts_AnAccountWithoutFlowOnTheDay_GetsItsTransferFromItsBalance()
        {
            // The low digits of the clock's tick count make every code stored by this run distinct
            // from earlier runs on the same database.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // Built outside both scopes because it is filled during setup and then posted to the
            // controller in the next scope.
            var filter = new AutomaticBalancingFilter { DateType = CashDateType.Value };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Stores run with no user on the session, so the setup rows name no user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var repo = IocContainer.Get<IRepository<Currency, string>>();
                // The existing EUR row is reused when present; otherwise a second run would try to
                // insert another currency with the same id.
                var eur = repo.Get("EUR") ?? repo.Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag, Description = "Company" });
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch",
                    Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // Builds a cash account under the shared company, branch and currency, and stores
                // it as the company account with its Account2Cash extender attached; the extender
                // is returned so it can go straight into the filter.
                Account2Cash Account(string code)
                {
                    var acc2Cash = new Account2Cash { Master = new Account { Code = code + tag, Description = "Account", AccOwner = company, Branch = branch, Currency = eur } };
                    // Master is typed more loosely than Account, so it is cast back for the
                    // wrapper's Entity.
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash;
                }
                // Each flow code gets its own subcategory, carrying the direction, and its own
                // category, all coded from the letter and the tag so repeated calls never collide.
                FlowCode Code(string c, TrxDirection direction) => IocContainer.Get<IRepository<FlowCode, int>>().Update(new FlowCode { Code = c + tag, Description = "Flow",
                    FlowSubcategory = IocContainer.Get<IRepository<FlowSubcategory, int>>().Update(new FlowSubcategory { Code = "S" + c + tag, Description = "Flows", Direction = direction,
                        FlowCategory = IocContainer.Get<IRepository<FlowCategory, int>>().Update(new FlowCategory { Code = "K" + c + tag, Description = "Flows" }) }) });
                // The first account added becomes the pivot in the second scope and has no flows
                // at all.
                filter.Accounts.Add(Account("P"));
                var other = Account("O");
                filter.Accounts.Add(other);
                filter.Currency = eur;
                // The Balancing category together with one debit and one credit flow code is what
                // the controller uses to build its proposed transfers.
                filter.TransactionType = IocContainer.Get<IRepository<CashTransactionType, int>>().Update(new CashTransactionType { Code = "T" + tag, Description = "Balancing",
                    Category = CashTransactionCategory.Balancing, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) });
                // FromDate is read from the filter as constructed, so the movement lies three days
                // before whatever start date the filter defaults to.
                var before = filter.FromDate.AddDays(-3); // no flow on the day itself
                // A 250 credit on O is its whole balance; its flow code has an undefined
                // direction, so only IsDebit sets the sign.
                IocContainer.Get<IRepository<CashFlow, long>>().Update(new CashFlow { Account = other, FlowCode = Code("F", TrxDirection.Undefined), IsDebit = false, Amount = 250m, TrnAmount = 250m,
                    TrnCurrency = eur, TrnDate = before, ValueDate = before, Description = "Receipt " + tag });
            }
            // A new scope makes the controller read the stored rows instead of the objects kept
            // from setup.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (AutomaticBalancingController)CreateController("AutomaticBalancing", "BalanceAllAccounts");
                var pivot = filter.Accounts.First();

                // The pivot is passed as its id in text form; the JSON result's Data holds the
                // response model.
                var result = (AutomaticBalancingResponseModel)controller.BalanceAllAccounts(new DataSourceRequest(), filter, pivot.Id.ToString()).Data;
                // The session user is cleared once the controller has answered, as the setup did
                // before storing.
                IocContainer.Get<IUserSession>().CurrentUser = null;

                // Single requires exactly one proposal: P has no balance to move, so only O's 250
                // should produce a transfer.
                var transfer = result.ProposalsData.Single();
                Assert.AreEqual(250m, transfer.TrnAmount);
                // O is the debited side: its 250 credit balance is taken off it toward the pivot.
                Assert.AreEqual("O" + tag, transfer.AccToDb);
            }
        }
    }
}
