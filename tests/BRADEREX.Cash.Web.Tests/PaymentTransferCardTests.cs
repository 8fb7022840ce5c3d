using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Extensions;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A payment transfer posted through its blank card (the controller the area's installer registers) is saved with its flow; one without its amount is refused.</summary>
        [TestMethod]
        public void PaymentTransferCard_PostedTransfer_IsSavedWithItsFlow_AndRefusedWithoutItsAmount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long debitId, creditId, profileId;
            int companyId, supplierId, typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var (company, acc2Cash, supplier, accToCr, type) = PaymentParties(tag);
                (debitId, creditId, companyId, supplierId, typeId) = (acc2Cash.Id, accToCr.Id, company.Id, supplier.Id, type.Id);
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            foreach (var amount in new[] { 0m, 100m })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var name = typeof(PaymentTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    var controller = SignedIn((PaymentTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "PaymentTransfer", profileId);
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    // The card's fields as the model binder sets them: the lookups by their ids.
                    var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<Models.Payment.PaymentTransferVM, long>>().CreateNewTemplateWithAllExtenders();
                    card.Entity.GeneralInfo.Type = IocContainer.Get<IRepository<CashTransactionType, int>>().Get(typeId);
                    card.Entity.GeneralInfo.TrnNumber = "N" + tag;
                    card.Entity.Participants.InPrty = IocContainer.Get<IRepository<Company, int>>().Get(companyId);
                    card.Entity.Participants.AccToDb = IocContainer.Get<IRepository<Account2Cash, long>>().Get(debitId);
                    card.Entity.Participants.BenPrty = IocContainer.Get<IRepository<CounterParty, int>>().Get(supplierId);
                    card.Entity.Participants.AccToCr = IocContainer.Get<IRepository<AccountCounterParty2Cash, long>>().Get(creditId);
                    card.Entity.Participants.CreID = (BankAccountIdentifierCP)card.Entity.Participants.AccToCr.Master.Identifiers.Single();
                    card.Entity.TrnCcy = IocContainer.Get<IRepository<Currency, string>>().Get("EUR");
                    card.Entity.TrnAmount = card.Entity.CntrvAmount = amount;
                    card.Entity.TrnDate = new DateTime(2024, 5, 2);
                    card.Extenders[typeof(IntermediaryBranch2PaymentTransfer)] = null; // no intermediary bank posted: the binder leaves it out

                    IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                    var result = controller.Create(card);

                    var errors = string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage));
                    var refused = controller.ModelState.Where(p => p.Value.Errors.Count > 0).Select(p => p.Key).ToList();
                    CollectionAssert.AreEqual(amount == 0m ? new[] { "TrnAmount" } : new string[0], refused, errors); // the amount's message, on its field
                    Assert.AreEqual(amount != 0m, result is RedirectToRouteResult, errors); // back to the list when saved
                }
            using (IocContainer.BeginScope())
            {
                var saved = IocContainer.Get<IRepository<PaymentTransfer, long>>().Queryable.Single(t => t.GeneralInfo.TrnNumber == "N" + tag);
                Assert.AreEqual(new PaymentOrigin().Id, saved.Properties.TransactionType.Id);
                CollectionAssert.AreEquivalent(new[] { (debitId, true, "F" + tag, 100m) }, saved.CashFlows.Select(f => (f.Account.Id, f.IsDebit, f.FlowCode.Code, f.TrnAmount)).ToList());
            }
        }

        /// <summary>Balancing and payment transfers share their number's unique column: the repository numbers them from one counter.</summary>
        [TestMethod]
        public void TransferNumbers_OfBothKinds_FollowOneCounter()
        {
            using (IocContainer.BeginScope())
            {
                var balancing = new BalancingTransfer();
                var payment = new PaymentTransfer();
                IocContainer.Get<BRADEREX.Cash.BL.Data.CashFlowsGeneration.ITransactionCashFlowsGeneratorBL<BalancingTransfer>>().SetTransactionNumber(balancing);
                IocContainer.Get<BRADEREX.Cash.BL.Data.CashFlowsGeneration.ITransactionCashFlowsGeneratorBL<PaymentTransfer>>().SetTransactionNumber(payment);
                Assert.AreEqual(long.Parse(balancing.GeneralInfo.TrnNumber) + 1, long.Parse(payment.GeneralInfo.TrnNumber));
            }
        }
    }
}
