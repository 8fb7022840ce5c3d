using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Handlers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.GeneralSetup.BL.BankArea;

namespace BRADEREX.Cash.BL.Tests
{
    public partial class CashTests
    {
        /// <summary>A cash account of its own company and bank, in euro.</summary>
        private static Account2Cash CashAccount(string tag)
        {
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            var account = new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }),
                Branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) }), Currency = eur };
            var acc2Cash = new Account2Cash { Master = account };
            IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }.AddExtender(acc2Cash));
            return acc2Cash;
        }

        /// <summary>The heavy job of a run setup of one account and one process, run by its handler as the batch-task host runs it, ends with its run's
        /// Results and Unreconciled rows at zero (it failed: "Sequence contains no matching element", the Cash engine set their results on rows nothing added).</summary>
        [TestMethod]
        public void CashRcnRunJob_OfAnAccountWithNoResult_EndsWithItsResultsAndUnreconciledRowsAtZero()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            HeavyJob job;
            long paramsId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                Save<BankTransaction, long>(new BankTransaction { Account = acc2Cash, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = acc2Cash.Master.Currency, CntrvCurrency = acc2Cash.Master.Currency,
                    TrnDate = DateTime.Today, ValueDate = DateTime.Today, Description = "Transfer " + tag, // a run takes the accounts with bank transactions
                    BTC = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined }) });
                var prms = new CashRcnProcessParams { Description = "Run " + tag, Accounts = { acc2Cash } };
                prms.Processes.Add(new CashRcnProcess2Params { Owner = prms, Order = 1, Process = Save<CashRcnProcess, long>(new CashRcnProcess { Code = "P" + tag, Description = "Process" }) });
                paramsId = Save<CashRcnProcessParams, long>(prms).Id;
                job = Save<HeavyJob, long>(new HeavyJob { HandlerName = typeof(RunSingleCashRcnProcessHandler).FullName, DataBag = "{\"Id\":" + paramsId + "}", SuppressScheduling = true });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                new RunSingleCashRcnProcessHandler().HandleJob(paramsId.ToString(), IocContainer.Get<IRepository<HeavyJob, long>>().Get(job.Id), new TaskNotificationData());

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rows = IocContainer.Get<IRepository<OperationRegistry, long>>().Queryable.Single(r => r.Job.Id == job.Id).OperationStatistics;
                Assert.AreEqual("Results: 0;" + Environment.NewLine + "Bank Transactions: 0;" + Environment.NewLine + "Cash Flows: 0;", rows.Single(s => s.OperationCode == "Results").Result);
                Assert.AreEqual("Results: 0;" + Environment.NewLine + "Bank Transactions: 0;" + Environment.NewLine + "Cash Flows: 0;", rows.Single(s => s.OperationCode == "Unreconciled").Result);
            }
        }

        /// <summary>The fees of a run's flow reconciled by a rule that generates fees, on an account with a general fee rule, are stored under the flow
        /// (they were put in its Fees, which is inverse without cascade, and never saved).</summary>
        [TestMethod]
        public void GenerateFees_OfARunsFlowReconciledByAFeeRule_StoresTheFlowsFeeUnderIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long flowId;
            OperationRegistry run;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", FlowCategory = category, Direction = TrxDirection.Undefined }) });
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "D" + tag, Description = "Fees", FlowCategory = category, Direction = TrxDirection.Debit });
                var flow = Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = acc2Cash.Master.Currency,
                    TrnDate = new DateTime(2024, 5, 2), ValueDate = new DateTime(2024, 5, 2), Description = "Receipt " + tag });
                flowId = flow.Id;
                Save<GeneralFeeIdentificationRule, int>(new GeneralFeeIdentificationRule { FlowCode = flowCode, Account = acc2Cash,
                    Fee = Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = acc2Cash.Master.Currency, FlowSubcategory = subcategory, FixedCost = 5m }),
                    RetCode = Save<FlowCode, int>(new FlowCode { Code = "R" + tag, Description = "Fee", FlowSubcategory = subcategory }) });
                run = Save<OperationRegistry, long>(new OperationRegistry { Activity = "Run " + tag, RunDate = DateTime.Today });
                var result = new RcnBnkFlowResult { Run = run, ResTp = RcnType.Reconciliation, Account = acc2Cash, ReconciliationDate = DateTime.Today,
                    Process = Save<CashRcnProcess, long>(new CashRcnProcess { Code = "P" + tag, Description = "Process" }),
                    Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = "R" + tag, Description = "Rule", MaxGroupCapacity = 2, RuleType = RuleType.Reconciliation, GenerateFee = true,
                        CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }) };
                result.Entities2.Add(new RcnBnkFlow2Flow { Ent = flow, Result = result });
                IocContainer.Get<ISessionHelper>().Save(result); // the engine stores its results by SQL
                IocContainer.Get<ISessionHelper>().Flush();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            using (IocContainer.Get<IOprnContext>().AddContext(CashReconciliationContext.AutoReconciliation)) // as CashRcnEngine.OnProcessEnd calls it
            {
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Job's user" }) };
                IocContainer.Get<IFeeService>().GenerateFees(IocContainer.Get<IRepository<OperationRegistry, long>>().Get(run.Id));
            }

            using (IocContainer.BeginScope())
                Assert.AreEqual(5m, IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Single(f => f.ParentFlow.Id == flowId).Amount);
        }

        /// <summary>A run's flow made with its fee (saved after its account's general fee rule) and reconciled by a rule that generates fees keeps only
        /// the new fee under it, and the old one is deleted (Fees.Clear only took the old fee's parent away: it stayed stored as a flow of its own).</summary>
        [TestMethod]
        public void GenerateFees_OfARunsFlowThatHasFees_DeletesTheOldFees()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long flowId, oldFeeId;
            OperationRegistry run;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts", FlowCategory = category, Direction = TrxDirection.Undefined }) });
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "D" + tag, Description = "Fees", FlowCategory = category, Direction = TrxDirection.Debit });
                Save<GeneralFeeIdentificationRule, int>(new GeneralFeeIdentificationRule { FlowCode = flowCode, Account = acc2Cash,
                    Fee = Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = acc2Cash.Master.Currency, FlowSubcategory = subcategory, FixedCost = 5m }),
                    RetCode = Save<FlowCode, int>(new FlowCode { Code = "R" + tag, Description = "Fee", FlowSubcategory = subcategory }) });
                var flow = Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = acc2Cash.Master.Currency,
                    TrnDate = new DateTime(2024, 5, 2), ValueDate = new DateTime(2024, 5, 2), Description = "Receipt " + tag });
                flowId = flow.Id;
                oldFeeId = flow.Fees.Single().Id;
                run = Save<OperationRegistry, long>(new OperationRegistry { Activity = "Run " + tag, RunDate = DateTime.Today });
                var result = new RcnBnkFlowResult { Run = run, ResTp = RcnType.Reconciliation, Account = acc2Cash, ReconciliationDate = DateTime.Today,
                    Process = Save<CashRcnProcess, long>(new CashRcnProcess { Code = "P" + tag, Description = "Process" }),
                    Rule = Save<CashRcnRule, long>(new CashRcnRule { Code = "R" + tag, Description = "Rule", MaxGroupCapacity = 2, RuleType = RuleType.Reconciliation, GenerateFee = true,
                        CopyScheme = Save<Setup.CopySchemeConfig.CopyScheme, long>(new Setup.CopySchemeConfig.CopyScheme { Name = tag }) }) };
                result.Entities2.Add(new RcnBnkFlow2Flow { Ent = flow, Result = result });
                IocContainer.Get<ISessionHelper>().Save(result);
                IocContainer.Get<ISessionHelper>().Flush();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            using (IocContainer.Get<IOprnContext>().AddContext(CashReconciliationContext.AutoReconciliation))
            {
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "U" + tag, Name = "Job's user" }) };
                IocContainer.Get<IFeeService>().GenerateFees(IocContainer.Get<IRepository<OperationRegistry, long>>().Get(run.Id));
            }

            using (IocContainer.BeginScope())
            {
                var flows = IocContainer.Get<IRepository<CashFlow, long>>().Queryable;
                Assert.AreNotEqual(oldFeeId, flows.Single(f => f.ParentFlow.Id == flowId).Id);
                Assert.IsFalse(flows.Any(f => f.Id == oldFeeId));
            }
        }

        /// <summary>A flow whose fee carries a fee on fee, its amount changed (as its edit card saves it), keeps one new fee with its new fee on fee
        /// under it, the old ones deleted (the old fee was deleted alone: its fee on fee still named it, ForeingKeyException, nothing saved).</summary>
        [TestMethod]
        public void CashFlow_WhoseFeeHasAFeeOnFee_ItsAmountChanged_ReplacesTheFeeAndItsFeeOnFee()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long flowId;
            long[] oldIds;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
                var flowCode = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Payment", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Payments", FlowCategory = category, Direction = TrxDirection.Undefined }) });
                var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "D" + tag, Description = "Fees", FlowCategory = category, Direction = TrxDirection.Debit });
                var fee = Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = acc2Cash.Master.Currency, FlowSubcategory = subcategory, FixedCost = 5m });
                Save<GeneralFeeIdentificationRule, int>(new GeneralFeeIdentificationRule { FlowCode = flowCode, Account = acc2Cash, Fee = fee,
                    RetCode = Save<FlowCode, int>(new FlowCode { Code = "R" + tag, Description = "Fee", FlowSubcategory = subcategory }) });
                Save<FeeOnFeeIdentificationRule, int>(new FeeOnFeeIdentificationRule { Fee = fee, Account = acc2Cash,
                    FeeOnFee = Save<GeneralFee, int>(new GeneralFee { Code = "H" + tag, Description = "Fee on fee", Currency = acc2Cash.Master.Currency, FlowSubcategory = subcategory, FixedCost = 1m }) });
                var flow = Save<CashFlow, long>(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = true, Amount = 1000m, TrnAmount = 1000m, TrnCurrency = acc2Cash.Master.Currency,
                    TrnDate = new DateTime(2024, 5, 2), ValueDate = new DateTime(2024, 5, 2), Description = "Payment " + tag });
                flowId = flow.Id;
                oldIds = new[] { flow.Fees.Single().Id, flow.Fees.Single().Fees.Single().Id };
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var flow = IocContainer.Get<IRepository<CashFlow, long>>().Get(flowId);
                (flow.Amount, flow.TrnAmount) = (2000m, 2000m);
                Save<CashFlow, long>(flow);
            }

            using (IocContainer.BeginScope())
            {
                var flows = IocContainer.Get<IRepository<CashFlow, long>>().Queryable;
                Assert.AreEqual(2000m, flows.Single(f => f.Id == flowId).Amount);
                Assert.AreEqual(1m, flows.Single(f => f.ParentFlow.ParentFlow.Id == flowId && !oldIds.Contains(f.ParentFlow.Id)).Amount);
                Assert.IsFalse(flows.Any(f => oldIds.Contains(f.Id)));
            }
        }

        /// <summary>Sums of 1000 and 900 on an account whose only manual discrepancy limit is 2 % differ beyond it, 1000 and 985 within it
        /// (with no amount limit any difference was within the limit: the percentage was never read).</summary>
        [TestMethod]
        public void SumDiscrepancy_OnAnAccountWithOnlyAPercentageLimit_IsCheckedAgainstIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var acc2Cash = CashAccount(tag);
                Save<CashDiscrepancyLimit, short>(new CashDiscrepancyLimit { Code = "L" + tag, Description = "Limit", Account = acc2Cash, ApplicableIn = CashDiscrepancyApplicability.ManualRec,
                    IsPercentage = true, Amount = 2m });
                var limits = IocContainer.Get<ICashDiscrepancyLimitRepository>();

                Assert.AreEqual((true, false), (limits.IsSumDiscrepancyInLimit(acc2Cash, 1000m, 985m), limits.IsSumDiscrepancyInLimit(acc2Cash, 1000m, 900m)));
            }
        }

        /// <summary>Bank transactions of the codes X and Y of an account, made into cash flows by a generation copy scheme grouped by code: the saved
        /// transactions' ids, the copy scheme's, and the account's flow codes D (debit) and C (credit), both mapped to X and Y for manual generation.</summary>
        private static (long[] Ids, long SchemeId) CreationSetup(string tag, Action<CopyScheme> scheme, params (string Btc, bool IsDebit, decimal Amount, BnkFileStatementEntryDetails Details)[] trns)
        {
            var acc2Cash = CashAccount(tag);
            var category = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" });
            FlowCode Code(string c, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = c + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                new FlowSubcategory { Code = "S" + c + tag, Description = "Flows", FlowCategory = category, Direction = direction }) });
            var btcs = new[] { "X", "Y" }.ToDictionary(c => c, c => Save<BnkStatementType, short>(new BnkStatementType { Code = c + tag, Description = "Transfer", Direction = TrxDirection.Undefined }));
            var row = new Btc2FlowCorrespondenceRow { CorrespondenceType = CorrespondenceType.Generation, ApplicableInGen = CorrespondenceApplicabilityGen.ManualGen,
                LeftMap = new System.Collections.Generic.HashSet<BnkStatementType>(btcs.Values), RightMap = new System.Collections.Generic.HashSet<FlowCode> { Code("D", TrxDirection.Debit), Code("C", TrxDirection.Credit) } };
            Save<Btc2FlowCorrespondenceIdentificRule, long>(new Btc2FlowCorrespondenceIdentificRule { Account = acc2Cash,
                Correspondence = Save<Btc2FlowCorrespondence, long>(new Btc2FlowCorrespondence { Code = "T" + tag, Description = "Table", Correspondences = { row } }) });
            var ids = trns.Select(t => Save<BankTransaction, long>(new BankTransaction { Account = acc2Cash, IsDebit = t.IsDebit, Amount = t.Amount, TrnAmount = t.Amount, TrnCurrency = acc2Cash.Master.Currency,
                CntrvCurrency = acc2Cash.Master.Currency, TrnDate = new DateTime(2024, 5, 2), ValueDate = new DateTime(2024, 5, 2), Description = "Transfer " + tag, BTC = btcs[t.Btc],
                BnkFileEntryDetails = t.Details == null ? null : Save<BnkFileStatementEntryDetails, long>(t.Details) }).Id).ToArray();
            var copyScheme = new CopyScheme { Name = tag, CopySchemeType = CopySchemeType.Generation };
            scheme(copyScheme);
            return (ids, Save<CopyScheme, long>(copyScheme).Id);
        }

        /// <summary>A credit of 100 of code X and a debit of 30 of code Y, made into one cash flow a code, get the credit code C and the debit code D
        /// (both took C, the direction of the selection's total of 70: "cancellation" refused for more than one cash flow).</summary>
        [TestMethod]
        public void CashFlowsCreatedByCode_OfOppositeDirections_GetTheFlowCodesOfTheirOwnDirections()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (ids, schemeId) = CreationSetup(tag, s => { }, ("X", false, 100m, null), ("Y", true, 30m, null));
                var process = new RecEngine.ManualRcnByCreationProcess(new RecEngine.ManualRcnByCreationProcessBuilder(schemeId, RecEngine.ManRecConfirmations.None, RecEngine.RecCreationGroupingType.GroupingCopyBTC));

                var flows = process.ValidateAndReturnCashFlows(ids);

                Assert.AreEqual("", string.Join("; ", process.CriticalErrors));
                CollectionAssert.AreEqual(new[] { "C" + tag, "D" + tag }, flows.Select(f => f.FlowCode.Code).ToArray());
            }
        }

        /// <summary>Two credits of one code and account, made into cash flows by a copy scheme with SEPA information, their file details differing in
        /// the instructed amount alone, make two cash flows (each SEPA field grouped the account's group anew: only the last one counted, one cash flow).</summary>
        [TestMethod]
        public void CashFlowsCreatedWithSepaInfo_OfTransactionsOfDifferentInstructedAmounts_AreNotMerged()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (ids, schemeId) = CreationSetup(tag, s => s.CopySepaInfo = true, ("X", false, 100m, new BnkFileStatementEntryDetails { InstructedAmount = 100m }),
                    ("X", false, 50m, new BnkFileStatementEntryDetails { InstructedAmount = 50m }));
                var process = new RecEngine.ManualRcnByCreationProcess(new RecEngine.ManualRcnByCreationProcessBuilder(schemeId, RecEngine.ManRecConfirmations.None, RecEngine.RecCreationGroupingType.GroupingCopy));

                var flows = process.ValidateAndReturnCashFlows(ids);

                CollectionAssert.AreEqual(new[] { 100m, 50m }, flows.Select(f => f.Amount).ToArray());
            }
        }

        /// <summary>Two credits of one code and account, with the values A and B of a text field of bank transactions, made into cash flows by a copy
        /// scheme copying such fields, make one cash flow a value (the groups by value were keyed from 2 on, past an empty group of the transactions
        /// without the field, while they were read from 0: KeyNotFoundException).</summary>
        [TestMethod]
        public void CashFlowsCreatedWithUserFields_OfTwoValues_AreOneAValue()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var type = IocContainer.Get<IRepository<MiroLin.Tech.BL.UDF.UDFType, long>>().Update(new MiroLin.Tech.BL.UDF.UDFType { Code = "U" + tag, Caption = "Field", DType = MiroLin.Tech.BL.UDF.UDFDataType.String, Length = 20 });
                var def = IocContainer.Get<IRepository<MiroLin.Tech.BL.UDF.UDFDef, int>>().Update(new MiroLin.Tech.BL.UDF.UDFDef { UDFTp = type, Entity = nameof(BankTransaction),
                    EntityPath = "BC6010F2-8B07-40CA-A574-91F335C68E0D", Order = int.Parse(tag.Substring(4)) });
                var (ids, schemeId) = CreationSetup(tag, s => s.CopyUDFsWithSameName = true, ("X", false, 100m, null), ("X", false, 50m, null));
                foreach (var (id, value) in ids.Zip(new[] { "A", "B" }, (id, value) => (id, value)))
                    IocContainer.Get<ISessionHelper>().Save(new BankTransactionUDF { Id = new MiroLin.Tech.BL.UDF.UdfId<MiroLin.Tech.BL.UDF.UDFDef, BankTransaction>(def,
                        IocContainer.Get<IRepository<BankTransaction, long>>().Get(id)), ValueStr = value });
                IocContainer.Get<ISessionHelper>().Flush();
                var process = new RecEngine.ManualRcnByCreationProcess(new RecEngine.ManualRcnByCreationProcessBuilder(schemeId, RecEngine.ManRecConfirmations.None, RecEngine.RecCreationGroupingType.GroupingCopy));

                var flows = process.ValidateAndReturnCashFlows(ids);

                CollectionAssert.AreEqual(new[] { 100m, 50m }, flows.Select(f => f.Amount).ToArray());
            }
        }
    }
}
