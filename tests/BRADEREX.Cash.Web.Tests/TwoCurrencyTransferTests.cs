using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A treasury transfer of 100 EUR from a EUR account to a USD account, posted on its create card (with a countervalue typed, or none), a USD/EUR rate of bid 0.92 / ask 0.94 stored at the accounts' quotation place.</summary>
        private static BalancingTransfer TwoCurrencyTransfer(string creditCountervalue)
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (debitId, creditId, typeId, profileId) = BalancingParties(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR");
                var usd = IocContainer.Get<IRepository<Currency, string>>().Get("USD") ?? Save<Currency, string>(new Currency { Id = "USD", Description = "Dollar", DecimalsNumber = 2 });
                var credit = IocContainer.Get<IRepository<Account, long>>().Get(creditId);
                credit.Currency = usd;
                Save<Account, long>(credit);
                credit.AccOwner.CountryRegion = Save<CountryRegion, short>(new CountryRegion { Code = "R" + tag, Description = "Region", RefCurrency = eur });
                Save<Company, int>(credit.AccOwner);
                var place = new QuotationPlace { Code = "Q" + tag, Description = "Place", MainCurrency = eur };
                place.CurrenciesFrom.Add(usd);
                Save<QuotationPlace, int>(place);
                Save<QuotationPlaceIdentificationRule, int>(new QuotationPlaceIdentificationRule { Branch = credit.Branch, QuotationPlace = place });
                Save<CurrencyRate, int>(new CurrencyRate { CurrFrom = usd, CurrTo = eur, QuotationPlace = place, RateDate = new DateTime(2024, 5, 1), Bid = 0.92m, Ask = 0.94m });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", typeId.ToString() },
                    { "Entity.GeneralInfo.TrnNumber", "N" + tag }, { "Entity.Participants.AccToDb_SSL_Id", debitId.ToString() }, { "Entity.Participants.AccToCr_SSL_Id", creditId.ToString() }, { "Entity.TrnAmount", "100" },
                    { "Entity.TrnDate", "5/2/2024" }, { "Entity.CntrvAmount", "0" }, { "Entity.CntrvAmountCre", creditCountervalue }, { "Entity.AppliedRate", "0.00" }, { "Entity.TrnIsDebit", "True" }, { "Entity.CntrvIsDebit", "True" },
                    { "Entity.CntrvIsDebitCre", "False" }, { "Entity.SyncCashFlows", "True" }, { "Entity.IsDetailsDirty", "False" }, { "Entity.Origin.Id", "3" }, { "Entity.TransactionType.Id", "4" }, { "Entity.LifecycleStatus", "ToComplete" } };
                var name = typeof(BalancingTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((BalancingTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransfer", profileId, form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/BalancingTransfer/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var card = Posted<Models.Payment.BalancingTransferVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var result = controller.Create(card);
                System.Web.HttpContext.Current = null;
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<BalancingTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual(saved.Properties.CntrvAmountCre, saved.CashFlows.Single(f => !f.IsDebit).Amount); // the credit flow carries the credit countervalue
                return saved;
            }
        }

        /// <summary>Each side converts into its own account's currency: the debit side stays in EUR, the credit side takes the day's USD ask (1 / 0.92), rounded to the dollar's 2 decimals (it took the debit account's EUR: rate 1).</summary>
        [TestMethod]
        public void TwoCurrencyTransferCard_EachSideIsAtTheDaysRateOfItsAccount()
        {
            var saved = TwoCurrencyTransfer("0");
            Assert.AreEqual((100m, 108.70m, 1.086957m), (saved.Properties.CntrvAmount, saved.Properties.CntrvAmountCre, saved.Properties.AppliedRate));
        }

        /// <summary>With a counterparty account known by its bank's BIC alone (no branch) stored, a treasury transfer's card is stored (clearing the setup
        /// warnings read every counterparty account's branch: NullReferenceException, the card's only message).</summary>
        [TestMethod]
        public void TwoCurrencyTransferCard_WithACounterpartyAccountKnownByItsBicAlone_IsStored()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (company, _, _, accToCr, _) = PaymentParties(DateTime.Now.Ticks.ToString().Substring(8));
                (accToCr.Master.Branch, accToCr.Master.BranchCode, accToCr.Master.BranchCountry) = (null, "BNPAFRPPXXX", company.Country);
                Save<CounterPartyAccount, long>(accToCr.Master);
            }
            TwoCurrencyTransfer("0");
        }

        /// <summary>A countervalue typed on the create card is kept, its rate applied, as the edit card keeps it (it was overwritten).</summary>
        [TestMethod]
        public void TwoCurrencyTransferCard_CountervalueTypedOnCreate_IsKept()
        {
            var saved = TwoCurrencyTransfer("53.76");
            Assert.AreEqual((53.76m, 0.5376m), (saved.Properties.CntrvAmountCre, saved.Properties.AppliedRate));
        }
    }
}
