/*
 * Posts a balancing transfer's card twice through its controller: first Create with a form naming
 * new parties, then Edit with the form carrying the stored id, number and version, as the card
 * would be drawn after the save. After each post the stored transfer is read in a new container
 * scope, and its id, number, generator description and flow ids are collected. The test asserts
 * that the second post left all four unchanged. Each post runs in its own scope with functional
 * right checks turned off, so each post starts from the store.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A balancing transfer's card posted back unchanged keeps its two flows and its number (it added two new flows beside them and emptied GeneratorDescription).</summary>
        [TestMethod]
        public void BalancingTransferCard_PostedBackUnchanged_KeepsItsTwoFlowsAndItsNumber()
        {
            // The tick count from its ninth digit on, so the parties made by this run get codes
            // that differ from earlier runs.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (debitId, creditId, typeId, profileId) = BalancingParties(tag);
            var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", typeId.ToString() },
                { "Entity.GeneralInfo.TrnNumber", "" }, { "Entity.Participants.AccToDb_SSL_Id", debitId.ToString() }, { "Entity.Participants.AccToCr_SSL_Id", creditId.ToString() }, { "Entity.TrnAmount", "70" },
                { "Entity.TrnDate", "5/2/2024" }, { "Entity.CntrvAmount", "0" }, { "Entity.CntrvAmountCre", "0" }, { "Entity.AppliedRate", "0.00" }, { "Entity.TrnIsDebit", "True" }, { "Entity.CntrvIsDebit", "True" },
                { "Entity.CntrvIsDebitCre", "False" }, { "Entity.SyncCashFlows", "True" }, { "Entity.IsDetailsDirty", "False" }, { "Entity.Origin.Id", "3" }, { "Entity.TransactionType.Id", "4" }, { "Entity.LifecycleStatus", "ToComplete" } };
            (long Id, string Number, string Description, string Flows) stored = default;
            // Pass 0 creates the transfer and pass 1 edits it. Only pass 1 compares, because
            // stored still holds its default values until pass 0 has saved.
            for (var edit = 0; edit < 2; edit++) // its card posted, then posted back as drawn: its id and number
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request reads the transfer anew, as the site's next request does
                    var name = typeof(BalancingTransfer).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                    var controller = SignedIn((BalancingTransferController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransfer", profileId, form);
                    // Logger is a non-public instance property, so it is set by reflection.
                    // Without it, the controller has no logger when its actions run.
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    var card = Posted<Models.Payment.BalancingTransferVM>(controller);
                    IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/BalancingTransfer/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                    // Pass 0 calls Create. Pass 1 calls Edit with the id read back after pass 0,
                    // so the same row is posted again.
                    var result = edit == 0 ? controller.Create(card) : controller.Edit(stored.Id, card);
                    System.Web.HttpContext.Current = null;
                    // If the post is refused, the failure message joins every model state error,
                    // so it shows why the post was refused.
                    Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                }
                using (IocContainer.BeginScope())
                {
                    // Single finds the transfer by its debit account, which only this run's
                    // parties use. More than one match, or none, fails here.
                    var saved = IocContainer.Get<IRepository<BalancingTransfer, long>>().Queryable.Single(t => t.Participants.AccToDb.Id == debitId);
                    // Flow ids are sorted and joined into one string, for example "12,13", so the
                    // tuple compares by value. Two extra flows would show as "12,13,14,15".
                    var now = (saved.Id, saved.GeneralInfo.TrnNumber, saved.GeneratorDescription, string.Join(",", saved.CashFlows.Select(f => f.Id).OrderBy(i => i)));
                    if (edit == 1)
                        Assert.AreEqual(stored, now);
                    // The saved id, number and version go back into the form, so pass 1 posts the
                    // card as drawn after the save.
                    stored = now;
                    (form["Entity.Id"], form["Entity.GeneralInfo.TrnNumber"], form["Entity.Ver"]) = (stored.Id.ToString(), stored.Number, saved.Ver.ToString());
                }
            }
        }
    }
}
