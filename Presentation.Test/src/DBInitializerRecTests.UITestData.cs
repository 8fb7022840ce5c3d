/*
 * Seeds reconciliation data for UI tests. It looks up seven existing reconciliation rules by code
 * and wraps each one in its own new reconciliation process. It saves those processes in one
 * session action. In a second session action it builds seven process-parameter sets, all tied to
 * one account, and saves them. The parameter sets reference the same process objects created in
 * the first part, so the processes are saved first.
 */
using System.Linq;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.RecEngine;

namespace Presentation.Test
{
    public partial class DBInitializerRecTests : IDBInitializer
    {
        /// <summary>
        /// Takes no input and returns nothing. If a rule is missing it exits silently, so a caller
        /// can only tell whether seeding happened by querying for the process codes afterwards.
        /// </summary>
        public void InitDataUITest()
        {
            // The session helper is resolved once and reused for both the process save and the
            // parameter save, each run as its own action.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            
            #region Rules

            IRepository<RcnRule, long> repoRcnRule = IocContainer.Get<IRepository<RcnRule, long>>();

            // FirstOrDefault yields null rather than throwing when no rule has the code, which is
            // why a combined null check follows the seven lookups.
            var rulr4a = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R4a");
            var rulr4b = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R4b");
            var rulr4c = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R4c");
            var rulr4d = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R4d");
            var rulr4e = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R4e");
            var rulr5a = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R5a");
            var rulr5b = repoRcnRule.Queryable.FirstOrDefault(pr => pr.Code == "R5b");

            // All seven rules are required because each becomes the single rule of one process
            // below. Missing even one, for example R5b, aborts the whole seeding, parameter sets
            // included, before anything is created or saved.
            if (rulr4a == null || rulr4b == null || rulr4c == null || rulr4d == null || rulr4e == null || rulr5a == null || rulr5b == null) return;

            #endregion

            #region Processes

            // The seven processes differ only in code and description and all keep
            // IsFirstMatchReconciled and HandleEntryByOneRule false. Their codes RPEdit1, RPEdit2,
            // RPDuplicate, RPView and RPDelete0 to RPDelete2 are distinct, so each can be found by
            // code.
            var rprcs1 = new RcnProcess
            {
                Code = "RPEdit1",
                Description = "Simple reconciliation process to edit1",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs2 = new RcnProcess
            {
                Code = "RPEdit2",
                Description = "Simple reconciliation process to edit2",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs3 = new RcnProcess
            {
                Code = "RPDuplicate",
                Description = "Simple reconciliation process to duplicate",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs4 = new RcnProcess
            {
                Code = "RPView",
                Description = "Simple reconciliation process to view test",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs5 = new RcnProcess
            {
                Code = "RPDelete0",
                Description = "Simple reconciliation process to delete",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs6 = new RcnProcess
            {
                Code = "RPDelete1",
                Description = "Simple reconciliation process to delete",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            var rprcs7 = new RcnProcess
            {
                Code = "RPDelete2",
                Description = "Simple reconciliation process to delete",
                IsFirstMatchReconciled = false,
                HandleEntryByOneRule = false,
            };

            #region ProcessRules

            // Each link uses Order 0 because it is the only rule in its process. The pairing is
            // one to one in listing order, from R4a with RPEdit1 through R5b with RPDelete2.
            var procRule1 = new RcnProcess2Rule { Order = 0, Rule = rulr4a };
            var procRule2 = new RcnProcess2Rule { Order = 0, Rule = rulr4b };
            var procRule3 = new RcnProcess2Rule { Order = 0, Rule = rulr4c };
            var procRule4 = new RcnProcess2Rule { Order = 0, Rule = rulr4d };
            var procRule5 = new RcnProcess2Rule { Order = 0, Rule = rulr4e };
            var procRule6 = new RcnProcess2Rule { Order = 0, Rule = rulr5a };
            var procRule7 = new RcnProcess2Rule { Order = 0, Rule = rulr5b };

            // No separate repository is used for these links; they are reachable only through the
            // Rules collection of each process.
            rprcs1.Rules.Add(procRule1);
            rprcs2.Rules.Add(procRule2);
            rprcs3.Rules.Add(procRule3);
            rprcs4.Rules.Add(procRule4);
            rprcs5.Rules.Add(procRule5);
            rprcs6.Rules.Add(procRule6);
            rprcs7.Rules.Add(procRule7);

            #endregion

            IRepository<RcnProcess, long> repoRcnProcess = IocContainer.Get<IRepository<RcnProcess, long>>();
            // All seven processes are passed in a single Update call inside one session action.
            sessionHelper.OpenSessionPerAction(() =>
            {
                repoRcnProcess.Update(new[]
                {
                    rprcs1, rprcs2, rprcs3, rprcs4, rprcs5, rprcs6, rprcs7
                });
            }, false);

            #endregion

            #region Params

            IRepository<Account2Rec, long> repoAccRec = IocContainer.Get<IRepository<Account2Rec, long>>();

            sessionHelper.OpenSessionPerAction(() =>
            {
                // Unlike the FirstOrDefault lookups above, First throws when no account has a
                // master with code ACC1MAIN. So once the rules exist, that account must exist too,
                // or the method fails after the processes have already been saved.
                var accs = repoAccRec.Queryable.First(accr => accr.Master.Code == "ACC1MAIN");

                #region 1st To UpdateReconciliationParam

                // Each parameter set gets a reconciliation date formula for the current date,
                // computed when seeding runs, plus one process link with Order 1.
                var rp1 = new RcnProcessParams
                {
                    Description = "Reconciliation process parameter to update by icon",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp1.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs1,
                    Order = 1,
                });
                // The same account instance is added to every parameter set, so all seven sets
                // point at the ACC1MAIN account.
                rp1.Accounts.Add(accs);

                #endregion

                #region 2nd To UpdateReconciliationParam

                var rp2 = new RcnProcessParams
                {
                    Description = "Reconciliation process parameter to update by action",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp2.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs2,
                    Order = 1,
                });
                rp2.Accounts.Add(accs);

                #endregion

                #region To DuplicateReconciliationParam

                var rp3 = new RcnProcessParams
                {
                    Description = "Reconciliation process parameter to duplicate by action",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp3.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs3,
                    Order = 1,
                });
                rp3.Accounts.Add(accs);

                #endregion

                #region To ViewReconciliationParam

                var rp4 = new RcnProcessParams
                {
                    Description = "Simple reconciliation process parameter to view test",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp4.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs4,
                    Order = 1,
                });
                rp4.Accounts.Add(accs);

                #endregion

                #region 1st To DeleteReconciliationParam

                var rp5 = new RcnProcessParams
                {
                    Description = "Simple reconciliation process parameter 0 to delete test",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp5.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs4,
                    Order = 1,
                });
                rp5.Accounts.Add(accs);

                #endregion

                #region 2nd To DeleteReconciliationParam

                var rp6 = new RcnProcessParams
                {
                    Description = "Simple reconciliation process parameter 1 to delete test",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp6.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs4,
                    Order = 1,
                });
                rp6.Accounts.Add(accs);

                #endregion

                #region 3rd To DeleteReconciliationParam

                var rp7 = new RcnProcessParams
                {
                    Description = "Simple reconciliation process parameter 2 to delete test",
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                };
                rp7.Processes.Add(new RcnProcess2Params
                {
                    Process = rprcs4,
                    Order = 1,
                });
                rp7.Accounts.Add(accs);

                #endregion

                // The repository is resolved inside the action. The seven sets are saved with one
                // Update call in the same session action that loaded the account.
                IRepository<RcnProcessParams, long> repo = IocContainer.Get<IRepository<RcnProcessParams, long>>();
                repo.Update(new[]
                {
                    rp1, rp2, rp3, rp4, rp5, rp6, rp7
                });
            }, false);
            #endregion
        }
    }
}
