using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        public override void ReInitializeSBy() { }
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The Cash module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class CashTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Cash.BL");
            Model.InitializeContainer();
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> =>
            IocContainer.Get<IRepository<T, TId>>().Update(entity);

        /// <summary>A saved cash flow enters its account's balance.</summary>
        [TestMethod]
        public void CashFlow_EntersAccountBalance()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag });
                var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = bank });
                var account = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur };
                var acc2Cash = new Account2Cash { Master = account };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
                var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", FlowCategory = category, Direction = TrxDirection.Undefined });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Customer receipt", FlowSubcategory = subcategory });
                var day = new DateTime(2024, 5, 2);
                Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = day, ValueDate = day, Description = "Receipt " + tag });

                var balance = IocContainer.Get<IAccountCfBalanceRepository>().GetLastBalance(acc2Cash.Id, true);

                Assert.AreEqual(100m, balance.CurrentBalance);
            }
        }

        /// <summary>A record saved through its repository gets its creation time, and keeps it when updated (a card's posted value is not kept),
        /// its modification time moving (both stayed 0001-01-01: nothing set them).</summary>
        [TestMethod]
        public void SavedRecord_GetsItsCreationTime_AndKeepsItWhenUpdated_ItsModificationTimeMoving()
        {
            var company = new Company { Code = "C" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Company" };
            (string Description, DateTime Creation, DateTime Modification) Saved()
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    Save<Company, int>(company); // the first time an insert, then the record posted back detached, as a card does
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read anew, as the next request does
                    var stored = IocContainer.Get<IRepository<Company, int>>().Get(company.Id);
                    return (stored.Description, stored.CreationDateTime, stored.ModificationDateTime);
                }
            }
            var created = Saved();
            Assert.AreEqual(0, (created.Creation - DateTime.UtcNow).TotalMinutes, 1);
            Assert.AreEqual(created.Creation, created.Modification);

            (company.Description, company.CreationDateTime, company.ModificationDateTime) = ("Renamed", default, default);
            var updated = Saved();
            Assert.AreEqual(("Renamed", created.Creation), (updated.Description, updated.Creation));
            Assert.IsTrue(updated.Modification > created.Modification);
        }

        /// <summary>A string-to-search rule without its bank transaction field (its card's field left empty) is refused on that field (the path was read from
        /// the empty field: NullReferenceException, shown as the card's only message).</summary>
        [TestMethod]
        public void StringToSearchRule_WithoutItsBankTransactionField_IsRefusedOnIt()
        {
            using (IocContainer.BeginScope())
                CollectionAssert.Contains(new StringToSearchRule().ValidationResults().Select(r => r.PropertyName).ToList(), "BankTrnField");
        }

        /// <summary>A fee identification rule (general, or fee on fee) with a start date and no end date is not refused on its dates: a missing date is an
        /// open bound (the relation failed when one side was null: "Shouldbe" on StartDate).</summary>
        [TestMethod]
        public void FeeIdentificationRules_WithAStartDateAlone_AreNotRefusedOnTheirDates()
        {
            using (IocContainer.BeginScope())
            {
                var start = new DateTime(2027, 1, 1);
                CollectionAssert.DoesNotContain(new GeneralFeeIdentificationRule { StartDate = start }.ValidationResults().Select(r => r.PropertyName).ToList(), "StartDate");
                CollectionAssert.DoesNotContain(new FeeOnFeeIdentificationRule { Fee = new GeneralFee { Id = 1 }, FeeOnFee = new GeneralFee { Id = 2 }, StartDate = start }
                    .ValidationResults().Select(r => r.PropertyName).ToList(), "StartDate");
            }
        }

        /// <summary>An automatic balancing filter of banks without a currency is refused on its currency (the initial-balance date check read
        /// the missing currency's id: NullReferenceException instead of the card's message).</summary>
        [TestMethod]
        public void AutomaticBalancingFilter_OfBanksWithoutCurrency_IsRefusedOnItsCurrency()
        {
            using (IocContainer.BeginScope())
                CollectionAssert.Contains(new AutomaticBalancingFilter { Banks = { new Bank { Code = "B" } } }.ValidationResults().Select(r => r.PropertyName).ToList(), "Currency");
        }

        /// <summary>A bank's account pool holding an intercompany account is refused as such (the bank check cast every account to a bank
        /// account: InvalidCastException instead of the card's message).</summary>
        [TestMethod]
        public void BankAccountsPool_OfABank_WithAnIntercompanyAccount_IsRefusedAsSuch()
        {
            using (IocContainer.BeginScope())
            {
                var interco = new Account2Cash { Master = new GeneralSetup.BL.Intercompany.IntercoAccount { Currency = new Currency { Id = "EUR" } } };
                CollectionAssert.Contains(new BankAccountsPool { Bank = new Bank(), PivotAccount = interco, Accounts = { interco } }.ValidationResults()
                    .Select(r => r.Message).ToList(), SR.ValidationErrCannotContainIntercompanyAccounts);
            }
        }

        /// <summary>A company's automatic cash pooling term shows a limit of 0 when the company's bank contract term has none (and so no limit
        /// currency: the limit read that currency's id, NullReferenceException on the term's card).</summary>
        [TestMethod]
        public void CashPoolingTermLimit_UnderABankContractTermWithoutLimit_IsZero()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag });
                Save<BankContractTerm, long>(new BankContractTerm { Company = company, StartDate = new DateTime(2024, 1, 1), Part = 1m });

                Assert.AreEqual(0m, IocContainer.Get<IBankContractTermRepository>()
                    .GetAuthLimitByAutoCshPoolTerm(new AutomaticCashPoolingTerm { Company = company, Currency = eur }, new DateTime(2024, 5, 2)));
            }
        }

        /// <summary>The bank account analysis report of a bank lists its account's rows (it answered "no data": its master source is the
        /// filter's accounts only, while the model works from the filter's banks).</summary>
        [TestMethod]
        public void BankAccountAnalysisReport_ByBank_ListsItsAccountsRows()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                var account = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }),
                    Branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = bank }), Currency = eur };
                var acc2Cash = new Account2Cash { Master = account };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag,
                    Description = "Receipts", FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }), Direction = TrxDirection.Undefined }) });
                Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, TrnDate = DateTime.Today, ValueDate = DateTime.Today, Description = "Receipt " + tag });
                var file = new MiroLin.Tech.BL.AttachedFileStore { Name = "R" + tag + ".rpt", AttacheDateTime = DateTime.Now };
                file.SetContentWithoutEncryption(new byte[0]); // a template the report stand-in loads
                Save<MiroLin.Tech.BL.AttachedFileStore, long>(file);
                Save<Reporting.CashBsdReport, long>(new Reporting.CashBsdReport { Code = "R" + tag, MainEntity = "BankAccountAnalysisReportModel", Files = { new Reporting.CashBsdReportFileStore { FileStore = file } } });
                var filter = new Reporting.Filters.BankAccountAnalysisRptFilter { SelectBy = Reporting.Filters.SelectBy.Banks, RptCcy = eur, RefCcy = eur, Banks = { bank },
                    QuotationPlace = Save<QuotationPlace, int>(new QuotationPlace { Code = "Q" + tag, Description = "Place", MainCurrency = eur,
                        CurrenciesTo = { IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 }) } }) };

                using (var report = new System.IO.StreamReader(new Reporting.BankAccountAnalysisRptModelHelper(filter).GetReportStream("R" + tag, MiroLin.Tech.BL.Reporting.OutputFormat.Excel)))
                    StringAssert.Contains(report.ReadToEnd(), "A" + tag);
            }
        }

        /// <summary>A date in the first period of a contract, on a day of month before the contract's start day, falls in that first period (it got
        /// the period before the contract's start: the month difference, already one less for the earlier day, was forced to -1 again).</summary>
        [TestMethod]
        public void AnalysisInterval_ADateInTheFirstPeriodBeforeTheStartDay_IsTheFirstPeriod()
        {
            var interval = new BankAccountAnalysis.IntervalCalculator().CalculateAnalysisInterval(new DateTime(2024, 2, 10), new DateTime(2024, 1, 15), 1);

            Assert.AreEqual((new DateTime(2024, 1, 15), new DateTime(2024, 2, 14)), (interval.Start, interval.End));
        }

        /// <summary>A credit cash flow of 100 USD on a EUR account, a USD/EUR rate of bid 0.92 / ask 0.94 at its quotation place, is worth the credit
        /// rate's 94 EUR (it took the debit rate, 92 EUR, whatever the flow's direction).</summary>
        [TestMethod]
        public void CreditCashFlow_InAnotherCurrency_IsAtTheCreditRate()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var usd = IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag,
                    CountryRegion = Save<CountryRegion, short>(new CountryRegion { Code = "R" + tag, Description = "Region", RefCurrency = eur }) });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag }) });
                var account = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur };
                var acc2Cash = new Account2Cash { Master = account };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
                var place = new QuotationPlace { Code = "Q" + tag, Description = "Place", MainCurrency = eur };
                place.CurrenciesFrom.Add(usd);
                Save<QuotationPlace, int>(place);
                Save<QuotationPlaceIdentificationRule, int>(new QuotationPlaceIdentificationRule { Branch = branch, QuotationPlace = place });
                Save<CurrencyRate, int>(new CurrencyRate { CurrFrom = usd, CurrTo = eur, QuotationPlace = place, RateDate = new DateTime(2024, 5, 1), Bid = 0.92m, Ask = 0.94m });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag,
                    Description = "Receipts", FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }), Direction = TrxDirection.Credit }) });
                var day = new DateTime(2024, 5, 2);

                var flow = Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, TrnAmount = 100m, TrnCurrency = usd, TrnDate = day, ValueDate = day, Description = "Receipt " + tag });

                Assert.AreEqual(94m, flow.Amount);
            }
        }

        /// <summary>A balancing or payment transfer template with no property but its code and description, its date left empty, is refused
        /// (an empty date is filled with today when a transfer is made of it, but only today's date counted as unset: the empty template was saved).</summary>
        [TestMethod]
        public void EmptyTemplates_WithNoDate_AreRefused()
        {
            using (IocContainer.BeginScope())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(10);
                CollectionAssert.Contains(new Data.Payment.BalancingTransferTemplate { Code = "B" + tag, Description = "Empty" }.ValidationResults().Select(r => r.Message).ToList(),
                    SR.ErrAtLeastOneTemplatePropertyShouldBeSet);
                CollectionAssert.Contains(new Data.Payment.PaymentTransferTemplate { Code = "P" + tag, Description = "Empty" }.ValidationResults().Select(r => r.Message).ToList(),
                    SR.ErrAtLeastOneTemplatePropertyShouldBeSet);
            }
        }

        /// <summary>A payment or balancing transfer saved as a template gives the template its counter value's currency, its debit account's (the
        /// template held the counter value with no currency).</summary>
        [TestMethod]
        public void TransfersSavedAsTemplates_KeepTheirCountervalueCurrency()
        {
            using (IocContainer.BeginScope())
            {
                var eur = new Currency { Id = "EUR", DecimalsNumber = 2 };
                var payment = new Data.Payment.PaymentTransfer();
                var balancing = new Data.Payment.BalancingTransfer();
                payment.Participants.AccToDb = balancing.Participants.AccToDb = new Account2Cash { Master = new Account { Currency = eur } };
                payment.Properties.CntrvAmount = balancing.Properties.CntrvAmount = 92m;

                var paymentTemplate = new Data.Payment.PaymentTransferTemplate();
                paymentTemplate.GetTemplateFromEntity(payment);
                var balancingTemplate = new Data.Payment.BalancingTransferTemplate();
                balancingTemplate.GetTemplateFromEntity(balancing);

                Assert.AreEqual((92m, eur, eur), (paymentTemplate.Properties.CntrvAmount, paymentTemplate.Properties.CntrvCcy, balancingTemplate.Properties.CntrvCcy));
            }
        }

        /// <summary>An intercompany link, a link's pair and a payment's participants, each missing a company or an account (a card's field left empty), are
        /// refused on the missing field (their validators read through the missing field: NullReferenceException).</summary>
        [TestMethod]
        public void IntercoLinkPairAndParticipants_WithAFieldLeftEmpty_AreRefusedOnIt()
        {
            using (IocContainer.BeginScope())
            {
                var validator = IocContainer.Get<IValidator>();
                var company = new Company { Code = "C", Description = "Company" };
                Func<object, object[], System.Collections.Generic.List<string>> refused = (e, tags) => validator.ValidationResultsFor(e, tags).Select(r => r.PropertyName).ToList();
                CollectionAssert.Contains(refused(new Intercompany.IntercoChartLinkPair(), new object[0]), "From");
                CollectionAssert.Contains(refused(new Intercompany.IntercoChartLink { To = company, Pairs = { new Intercompany.IntercoChartLinkPair() } }, new object[0]), "From");
                var participants = new Intercompany.IntercoPaymentParticipants { To = company }; // its chart is looked up by business rules only
                CollectionAssert.Contains(refused(participants, new object[0]).Concat(refused(participants, ValidationContexts.FOR_BL_ONLY_ARR)).ToList(), "From");
            }
        }

        /// <summary>An intercompany payment from A to C routed anew through B, no virtual route set, has its flows along the new route (its two
        /// flows were updated in place: the old link's accounts kept, no flow on B).</summary>
        [TestMethod]
        public void IntercoPayment_RoutedAnewWithoutVirtualRoute_HasItsFlowsAlongTheNewRoute()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var cmps = new[] { "A", "B", "C" }.Select(c => Save<Company, int>(new Company { Code = c + tag, Description = "Company " + c })).ToArray();
                var chart = new Intercompany.IntercoChart { Code = "I" + tag, Description = "Group", DefaultCcy = eur };
                foreach (var c in cmps)
                    chart.Companies.Add(new Intercompany.IntercoChartCmp { Cmp = c });
                foreach (var (from, to) in new[] { (0, 1), (1, 2), (0, 2) })
                    chart.Links.Add(new Intercompany.IntercoChartLink { From = cmps[from], To = cmps[to] });
                Save<Intercompany.IntercoChart, long>(chart); // its links' pairs of accounts in euros made with it
                FlowCode Code(string c, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = c + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + c + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + c + tag, Description = "Flows" }) }) });
                var type = Save<Setup.Transaction.CashTransactionType, int>(new Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Interco",
                    Category = Setup.Transaction.CashTransactionCategory.Intercompany, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) });
                var payments = IocContainer.Get<Intercompany.IIntercoPaymentRepository>();
                var payment = payments.CreatePayment(type, cmps[0].Id + ";" + cmps[2].Id, eur, 10m, new string[0]);

                payment.Properties.Route = cmps[0].Id + ";" + cmps[1].Id + ";" + cmps[2].Id;
                payments.Update(payment);

                CollectionAssert.AreEquivalent(new[] { cmps[0].Id, cmps[1].Id, cmps[1].Id, cmps[2].Id }, payment.CashFlows.Select(f => f.Account.Master.AccOwner.Id).ToArray());
            }
        }

        /// <summary>A reversal read from a bank file, in the account's currency with its instructed amount in another one, becomes a bank transaction
        /// whose two amounts are both negated (the transaction amount kept its sign: -100 EUR against 90 USD).</summary>
        [TestMethod]
        public void ReversalImportedFromABankFile_InAnotherInstructedCurrency_HasBothAmountsNegated()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                if (IocContainer.Get<IRepository<Currency, string>>().Get("USD") == null)
                    Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 });
                Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined });
                var account = new Account2Cash { Master = new Account { Code = "A" + tag, Currency = eur } };
                var entry = new GeneralSetup.BL.BankArea.BnkFileStatementEntry { Amount = 100m, Currency = "EUR", CreditIndicator = true, ReversalIndicator = true, BankTransactionCode = "T" + tag,
                    BookingDateTime = new DateTime(2024, 5, 2), ValueDateTime = new DateTime(2024, 5, 2), EntryDetails = { new GeneralSetup.BL.BankArea.BnkFileStatementEntryDetails { InstructedAmount = 90m, InstructedAmountCurrency = "USD" } } };

                var trn = new Helpers.BnkFileEntry2CashImportHelper().CreateImportedEntry(entry, new BnkFileEntryLink2Cash(), account, out _);

                Assert.AreEqual((-100m, -90m), (trn.Amount, trn.TrnAmount));
            }
        }

        /// <summary>A payment transfer of a transaction type of another category is refused on its type, the type keeping its category (validation
        /// set the shared type's category to Payment: the type was changed for every transfer using it).</summary>
        [TestMethod]
        public void PaymentTransfer_OfABalancingType_IsRefusedOnIt_TheTypeKeepingItsCategory()
        {
            using (IocContainer.BeginScope())
            {
                var type = new Setup.Transaction.CashTransactionType { Code = "T", Description = "Balancing", Category = Setup.Transaction.CashTransactionCategory.Balancing };
                var transfer = new Data.Payment.PaymentTransfer();
                transfer.GeneralInfo.Type = type;

                var refused = transfer.ValidationResults().Select(r => r.PropertyName).ToList();

                Assert.AreEqual((true, Setup.Transaction.CashTransactionCategory.Balancing), (refused.Contains("GeneralInfo.Type"), type.Category));
            }
        }

        /// <summary>An availability condition's steps roll a date in their order after its first step is edited, as its card saves it: 31 May taken to
        /// its month's first day, then a day on, is 2 May (the formulas came in the set's order, the edited step read last: 1 June).</summary>
        [TestMethod]
        public void AvailabilityCondition_ItsFirstStepEdited_RollsTheDateInStepOrder()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long conditionId, accountId;
            int flowCodeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag,
                    Description = "Receipts", FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }), Direction = TrxDirection.Undefined }) });
                var condition = new AvailabilityCondition { Code = "V" + tag, Description = "Condition", Account = acc2Cash, FlowCode = flowCode };
                condition.RlSteps.Add(new AvailabCondRollingStep { Description = "First", Formula = MiroLin.BL.SlidingDate.SlidingDateCalculator.CurrentDate().ToFormula() });
                condition.RlSteps.Add(new AvailabCondRollingStep { Description = "Second", Formula = MiroLin.BL.SlidingDate.SlidingDateCalculator.CurrentDateWithDayTimeLag(1).ToFormula() });
                (conditionId, accountId, flowCodeId) = (Save<AvailabilityCondition, long>(condition).Id, acc2Cash.Id, flowCode.Id);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var condition = IocContainer.Get<IRepository<AvailabilityCondition, long>>().Get(conditionId);
                condition.RlSteps.Single(s => s.Description == "First").Formula = MiroLin.BL.SlidingDate.SlidingDateCalculator.FirstDateOfCurrentMonth().ToFormula();
                Save<AvailabilityCondition, long>(condition);
            }

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read anew from the database, as the next request does
                Assert.AreEqual(new DateTime(2024, 5, 2), IocContainer.Get<IAvailabilityConditionRepository>().GetValueDate(new DateTime(2024, 5, 31), flowCodeId, accountId));
            }
        }

        /// <summary>A cash transaction type's debit and credit descriptions are shown under their own captions (they were swapped: the debit
        /// description was asked under the credit caption, and the reverse).</summary>
        [TestMethod]
        public void CashTransactionType_DebitAndCreditDescriptions_HaveTheirOwnCaptions()
        {
            using (IocContainer.BeginScope())
                Assert.AreEqual((SR.DebitFlowDescription, SR.CreditFlowDescription), (MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(typeof(Setup.Transaction.CashTransactionType), "DbDscr"),
                    MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(typeof(Setup.Transaction.CashTransactionType), "CrDscr")));
        }

        /// <summary>A fee of two account rules, one flow code's until March and another's from April, counts over the half-year the first code's
        /// flows until March and the second's from April, its rules keeping their own codes (the first rule read took in the other's codes, and
        /// its period alone was queried: 11 or 1100 of the flows' numbers).</summary>
        [TestMethod]
        public void Commission_OfTwoRulesOfTheirOwnPeriodsAndCodes_CountsEachRulesFlowsInItsPeriod()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var tag = DateTime.Now.Ticks.ToString().Substring(8);
                var acc2Cash = CashAccount(tag);
                var eur = acc2Cash.Master.Currency;
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Transfers", Direction = TrxDirection.Undefined,
                    FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) });
                var codes = new[] { "1", "2" }.Select(c => Save<FlowCode, int>(new FlowCode { Code = "F" + c + tag, Description = "Transfer", FlowSubcategory = subcategory })).ToArray();
                var commission = new Commission { Code = "M" + tag, Description = "Transfer fee", FlowSubcategory = subcategory, Currency = eur, Fees = CommissionFeeType.Number };
                commission.FixedSteps.Add(new FixedStep { Value = 5m });
                Save<Commission, int>(commission);
                var ruleIds = new[] { (codes[0], new DateTime(2024, 1, 1), (DateTime?)new DateTime(2024, 3, 31)), (codes[1], new DateTime(2024, 4, 1), new DateTime(2024, 12, 31)) }.Select(r =>
                {
                    var rule = new CommissionRule { Account = acc2Cash, Commission = commission, StartDate = r.Item2, DateEnd = r.Item3 };
                    rule.FlowCodes.Add(r.Item1);
                    return Save<CommissionRule, int>(rule).Id;
                }).ToArray();
                foreach (var (code, month, number) in new[] { (codes[0], 2, 1), (codes[1], 2, 10), (codes[0], 5, 100), (codes[1], 5, 1000) }) // each code's flow in February and in May
                    Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = code, IsDebit = true, Amount = 1m, TrnAmount = 1m, TrnCurrency = eur, TrnDate = new DateTime(2024, month, 2),
                        ValueDate = new DateTime(2024, month, 2), Number = number, Description = "Transfer " + tag });
                var service = IocContainer.Get<BankAccountAnalysis.IServiceFactory<BankAccountAnalysis.ICommissionService>>()
                    .Create(new BankAccountAnalysis.CurrencyRateService(null, new BankAccountAnalysis.CurrencySettings(eur, eur, new QuotationPlace(), new DateTime(2024, 6, 30))));

                service.AccountForTerms = null; // as the analysis sets it from its filter with no account for terms

                var result = service.GetCommissions(acc2Cash, new BankAccountAnalysis.DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 6, 30)),
                    new System.Collections.Generic.HashSet<CashFlowStatus> { CashFlow.DefaultStatus }).Single();

                Assert.AreEqual(1001m, result.Basis);
                CollectionAssert.AreEqual(new[] { 1, 1 }, ruleIds.Select(id => IocContainer.Get<IRepository<CommissionRule, int>>().Get(id).FlowCodes.Count).ToArray());
            }
        }

        /// <summary>A process's rule row with no rule set (its card's field left empty) is refused on its rule (the discrepancy check read the
        /// missing rule's relation: NullReferenceException instead of the card's message).</summary>
        [TestMethod]
        public void ProcessRuleRow_WithoutItsRule_IsRefusedOnIt()
        {
            using (IocContainer.BeginScope())
                CollectionAssert.Contains(new Setup.AutoRec.CashRcnProcess2Rule { DiscrAmount = 5m }.ValidationResults().Select(r => r.PropertyName).ToList(), "Rule");
        }
    }
}
