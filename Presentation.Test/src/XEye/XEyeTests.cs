/*
 * Integration tests for the XEye approval flow on payment transfers. Init runs once per class: it
 * rebuilds the test database, creates a one-step XEye process targeting the current super user,
 * and ties the payment-transfer insert right to that process through a global XEyePolicy. It then
 * grants every payment-transfer right to the user's first security policy. CleanUp runs after each
 * test and deletes that policy. The test saves transfers and checks that each becomes Active while
 * its cash flows become DependentActive.
 */
using BRADEREX.Cash.BL.Data.Payment;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web;
using Presentation.Test.TestHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace Presentation.Test.XEye
{
    [TestClass]
    public class XEyeTests
    {
        /// <summary>
        /// The prefix evaluates to "PAYMENTTRANSFERRIGHTS_R_" and the insert right to
        /// "PAYMENTTRANSFERRIGHTS_R_INSERT", matching FunctionalRight codes.
        /// </summary>
        private static readonly string _paymentTransferRightPrefix = string.Concat("PaymentTransfer".ToUpperInvariant(), "RIGHTS_R_");
        private static readonly string _paymentTransferInsertRightName = string.Concat(_paymentTransferRightPrefix, "INSERT");

        #region Init And Cleanup

        /// <summary>
        /// Shared across tests because it is created once in Init but removed in CleanUp.
        /// </summary>
        private static XEyePolicy _xEyePolicy;

        [ClassInitialize]
        public static void Init(TestContext t)
        {
            TestSchima.ReCreateTestDB(false, true, true, "en-US");
            InitTests.SetSuperCurrentUser();
            var xEyeDef = new XEyeProcessDefinition
            {
                Code = Guid.NewGuid().ToString(),
                Description = "Testing XEye",
                Steps = new HashSet<XEyeProcessOneStep>()
            };

            // The single step's TargetUsers holds only the current user, so that user is the one
            // asked to act on the process.
            var oneStep = IocContainer.Get<IRepository<XEyeProcessOneStep, long>>().CreateNewTemplate();
            var userSession = IocContainer.Get<IUserSession>().CurrentUser.Entity;
            oneStep.TargetUsers = new HashSet<User> { userSession };
            oneStep.Owner = xEyeDef;
            oneStep.Order = 1;
            xEyeDef.Steps.Add(oneStep);
            IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(xEyeDef);

            // First throws if the insert right is not seeded in the recreated database.
            var funcRight = IocContainer.Get<IRepository<FunctionalRight, string>>().Queryable.First(r => _paymentTransferInsertRightName == r.Code);
            _xEyePolicy = new XEyePolicy
            {
                Code = "Test",
                Description = "Testing X Eye",
                IsGlobal = true,
                Rights = new HashSet<XEyePolicyFuncRight>()
            };
            // GetXEyePolicyFuncRightInstance reads _xEyePolicy as Owner, so the assignment above
            // must come before this call.
            _xEyePolicy.Rights.Add(GetXEyePolicyFuncRightInstance(funcRight, xEyeDef));
            IocContainer.Get<IRepository<XEyePolicy, long>>().Update(_xEyePolicy);

            // Contains on the prefix matches every payment-transfer right, not just insert.
            var rightQuery = IocContainer.Get<IRepository<FunctionalRight, string>>().Queryable.Where(r => r.Code.Contains(_paymentTransferRightPrefix));
            // Only the first role's first policy receives the rights, so the user must already
            // have at least one of each.
            var policy = userSession.UserRoles.First().SecurityPolicies.First();
            foreach (var r in rightQuery)
                policy.FunctionalRights.Add(r);
            IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(policy);
        }
        
        [TestCleanup]
        public void CleanUp()
        {
            IocContainer.Get<IRepository<XEyePolicy, long>>().Delete(_xEyePolicy.Id);
            _xEyePolicy = null;
        }

        #endregion

        [TestMethod, TestCategory("Nightly")]
        public void Entity_CheckDependentActiveStatusOfXEye()
        {
            var repo = IocContainer.Get<IRepository<PaymentTransfer, long>>();
            var entity = BuildPaymentTransfer();
            var entaty = new EntityWithExtenders<PaymentTransfer, long> { Entity = entity };
            repo.Update(entaty);


            // Covers both Update paths: the plain entity overload, which returns the saved entity,
            // and the wrapper overload, whose result is read back through entaty.Entity.
            var testCases = new[] { repo.Update(BuildPaymentTransfer()), entaty.Entity };
            foreach (var newEnt in testCases)
            {
                Assert.IsTrue(newEnt.CashFlows.Count > 0);
                Assert.AreEqual(XEyeState.Active, newEnt.XEyeState);
                // FirstOrDefault returns null only when every cash flow is DependentActive.
                Assert.IsNull(newEnt.CashFlows.FirstOrDefault(cf => cf.XEyeState != XEyeState.DependentActive), "There is a CashFlow that is not DependentActive");
            }
        }

        #region Building

        private static PaymentTransfer BuildPaymentTransfer()
        {
            var entity = IocContainer.Get<IRepository<PaymentTransfer, long>>().CreateNewTemplate();
            // A missing EUR currency makes First throw, failing the test setup.
            entity.Properties.TrnCcy = IocContainer.Get<IRepository<Currency, string>>().Queryable
                .First(cur => cur.Id == "EUR");
            entity.Properties.TrnAmount = 100;
            // The debit account must share the EUR currency and have a Master that is not
            // IsInterco; its owner becomes InPrty below.
            entity.Participants.AccToDb = IocContainer.Get<IAccount2CashRepository>().Queryable
                .First(acc => acc.Master.Currency.Id == entity.Properties.TrnCcy.Id && !acc.Master.IsInterco);
            entity.Participants.InPrty = entity.Participants.AccToDb.Master.AccOwner;
            entity.GeneralInfo.Type = IocContainer.Get<IRepository<CashTransactionType, int>>().Queryable
                .First();
            // The credit account is simply the first counterparty account, and its owner becomes
            // BenPrty.
            entity.Participants.AccToCr = IocContainer.Get<IRepository<AccountCounterParty2Cash, long>>().Queryable
                .First();
            entity.Participants.BenPrty = entity.Participants.AccToCr.Master.AccOwner;
            return entity;
        }

        private static XEyePolicyFuncRight GetXEyePolicyFuncRightInstance(FunctionalRight funcRight, XEyeProcessDefinition workFlow)
        {
            var policyFuncRight = new XEyePolicyFuncRight
            {
                Owner = _xEyePolicy,
                Right = funcRight,
                Conds = new HashSet<XEyePolicyFuncRightCond>()
            };
            // One condition, flagged IsApplicAlwaysTrue, links the right to the process.
            policyFuncRight.Conds.Add(new XEyePolicyFuncRightCond { IsApplicAlwaysTrue = true, Process = workFlow, Owner = policyFuncRight });
            return policyFuncRight;
        }

        #endregion
    }
}
