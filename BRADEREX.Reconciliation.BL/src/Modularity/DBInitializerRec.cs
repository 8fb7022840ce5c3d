/*
 * Seeds the reconciliation module's database data when the module initializes. InitData first
 * makes sure the three meta rules Begin, ComposeRecord and End exist. It then creates the thirteen
 * rule parameters in one transaction and links some of them to those meta rules. Last, it stores
 * five report definitions in a second transaction. The parameters and the ComposeRecord rule are
 * also kept in static properties for other code, but only the run that actually creates the
 * parameters sets them; on any later run in a fresh process they stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    using GeneralSetup.BL;
    using GeneralSetup.BL.Modularity;

    public class DBInitializerRec : IDBInitializer
    {
        #region Implementation of IModule

        /// <summary>
        /// Names DBInitializerGS as the only initializer this one depends on.
        /// </summary>
        public IEnumerable<Type> DependsOn => new[] {typeof(DBInitializerGS)};

        /// <summary>
        /// The steps are ordered because PopulateTRivialRecData fetches the meta rules with First,
        /// which throws InvalidOperationException when one is missing, so the loop above it must
        /// have stored them already.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {
            // The meta rules the process rules run between: stored here when missing, before the parameters' transaction reads them.
            var rulesRepo = IocContainer.Get<IRepository<RcnRule, long>>();
            // Each code is checked on its own, so only the missing ones are added and a repeated
            // run adds no duplicates; a rule with the same code that is not flagged IsMetaRule
            // does not count, and a meta copy is still created beside it.
            foreach (var code in new[] { "Begin", "ComposeRecord", "End" })
                if (!rulesRepo.Queryable.Any(x => x.IsMetaRule && x.Code == code))
                    rulesRepo.Update(new RcnRule { Code = code, Description = code, IsMetaRule = true, RuleType = RuleType.Reconciliation });
            // One transaction covers both saving the parameters and attaching them to the meta
            // rules.
            IocContainer.Get<ISessionHelper>().DoInTransaction(PopulateTRivialRecData);
            // Reports are stored after the parameters and rules, in a transaction of their own
            // opened inside PopulateReportsData.
            PopulateReportsData();
        }

        /// <summary>
        /// Adds nothing: no example data is seeded for this module.
        /// </summary>
        public void InitDataExample()
        {
        }

        /// <summary>
        /// Adds nothing: no UI-test data is seeded for this module.
        /// </summary>
        public void InitDataUITest()
        {
        }

        #endregion

        #region Rule parameters

        /// <summary>
        /// Like every parameter property below, this is assigned only inside
        /// PopulateTRivialRecData, and only on the run that passes its "Acc" guard.
        /// </summary>
        public static RcnPrm RcnP1Acc { get; private set; }

        public static RcnPrm RcnP1RDate { get; private set; }

        public static RcnPrm RcnP1RDir { get; private set; }

        public static RcnPrm RcnP1DiscrLimit { get; private set; }

        public static RcnPrm RcnP3GlTp { get; private set; }

        public static RcnPrm RcnP4BnkStTp { get; private set; }

        public static RcnPrm RcnP3GlTp2 { get; private set; }

        public static RcnPrm RcnP4BnkStTp2 { get; private set; }

        public static RcnPrm RcnP5 { get; private set; }

        public static RcnPrm RcnP6 { get; private set; }

        public static RcnPrm RcnP7 { get; private set; }

        public static RcnPrm RcnP2Data { get; private set; }

        public static RcnPrm RcnP8 { get; private set; }
        #endregion

        #region Rules
        
        /// <summary>
        /// Holds the ComposeRecord meta rule; it is read after the early return in
        /// PopulateTRivialRecData, so it is null whenever the parameters already existed.
        /// </summary>
        public static RcnRule RlRecMetaRuleC1 { get; private set; }
        #endregion

        /// <summary>
        /// Seeds once: a stored parameter coded "Acc" is taken to mean the whole set and the rule
        /// links already exist, so the method returns without reading the rules or setting any
        /// static property.
        /// </summary>
        public static void PopulateTRivialRecData()
        {
            var prmRepo = IocContainer.Get<IRepository<RcnPrm, long>>();
            if (prmRepo.Queryable.Any(x => x.Code == "Acc"))
                return;

            var rulesRepo = IocContainer.Get<IRepository<RcnRule, long>>();
            // First throws if no meta rule with this code is stored; InitData creates all three
            // beforehand.
            var rlBegin = rulesRepo.Queryable.First(x => x.IsMetaRule && x.Code == "Begin"); // Set of rules
            RlRecMetaRuleC1 = rulesRepo.Queryable.First(x => x.IsMetaRule && x.Code == "ComposeRecord");
            var rlEnd = rulesRepo.Queryable.First(x => x.IsMetaRule && x.Code == "End"); // Set of rules

            // The registry id string of BnkStatement is computed once and reused as the prefix of
            // the BnkTrDt and BnkAmnt property paths.
            var bnkStatementType = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BnkStatement));

            #region rule parameters

            // PrmType holds a full type name string such as "System.Guid". PropertyPath is the
            // registry id of a type, a "#", then a property name, so this one points at the Id of
            // Account2Rec.
            RcnP1Acc = new RcnPrm
                           {
                               Code = "Acc",
                               Name = "Account",
                               PrmType = typeof(Guid).FullName,
                               PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Account2Rec)) + "#Id",
                               IsPredefined = true,
                               IsCalculated = true
                           }; // Predefined, Rule Chain
            RcnP1RDate = new RcnPrm
                             {
                                 Code = "ReconDate",
                                 Name = "Reconciliation date",
                                 PrmType = typeof(DateTime).FullName,
                                 IsPredefined = true
                             }; // Predefined
            // Its PrmType is System.Int32 and it has no PropertyPath. It is flagged predefined and
            // calculated like Acc.
            RcnP1RDir = new RcnPrm
                            {
                                Code = "ReconDir",
                                Name = "Reconciliation direction (same=1 opposit =-1; Based on Acc)",
                                PrmType = typeof(int).FullName,
                                IsPredefined = true,
                                IsCalculated = true
                            };
            // The limit is typed as System.String, not as a numeric type. Like ReconDir, it is
            // predefined and calculated and has no PropertyPath.
            RcnP1DiscrLimit = new RcnPrm
                            {
                                Code = "DiscrepancyLimit",
                                Name = "DiscrepancyLimit (Based on Acc)",
                                PrmType = typeof(string).FullName,
                                IsPredefined = true,
                                IsCalculated = true
                            };

            // It points at GlType ids and accepts several values. GlTp2 below repeats this
            // definition under a different code.
            RcnP3GlTp = new RcnPrm
                            {
                                Code = "GlTp1",
                                Name = "GL Type",
                                PrmType = typeof(short).FullName,
                                PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(GlType)) + "#Id",
                                AllowMultipleValue = true
                            };
            // It points at BnkStatementType ids and accepts several values. BnkTp2 below repeats
            // this definition under a different code.
            RcnP4BnkStTp = new RcnPrm
                               {
                                   Code = "BnkTp1",
                                   Name = "Bnk Statement Type",
                                   PrmType = typeof(short).FullName,
                                   PropertyPath =
                                       ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BnkStatementType)) + "#Id",
                                   AllowMultipleValue = true
                               };

            RcnP3GlTp2 = new RcnPrm
                             {
                                 Code = "GlTp2",
                                 Name = "GL Type",
                                 PrmType = typeof(short).FullName,
                                 PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(GlType)) + "#Id",
                                 AllowMultipleValue = true
                             };
            RcnP4BnkStTp2 = new RcnPrm
                                {
                                    Code = "BnkTp2",
                                    Name = "Bnk Statement Type",
                                    PrmType = typeof(short).FullName,
                                    PropertyPath =
                                        ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BnkStatementType)) + "#Id",
                                    AllowMultipleValue = true
                                };

            // It is bound to the TrnDate property of BnkStatement. Like BnkAmnt, it is neither
            // predefined nor calculated and takes a single value.
            RcnP5 = new RcnPrm
                        {
                            Code = "BnkTrDt",
                            Name = "Bank statement transaction date",
                            PrmType = typeof(DateTime).FullName,
                            PropertyPath = bnkStatementType + "#TrnDate"
                        }; // Bank Statement

            // It is bound to the Amount property of BnkStatement and typed System.Decimal.
            RcnP6 = new RcnPrm
                        {
                            Code = "BnkAmnt",
                            Name = "Bank statement amount",
                            PrmType = typeof(decimal).FullName,
                            PropertyPath = bnkStatementType + "#Amount"
                        }; // Bank Statement

            // It reads Direction from BnkStatementType rather than from the statement itself, and
            // its PrmType is the full name of the TrxDirection enum.
            RcnP7 = new RcnPrm
                        {
                            Code = "BnkTpDir",
                            Name = "Bnk statement type direction",
                            PrmType = typeof(TrxDirection).FullName,
                            PropertyPath =
                                ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BnkStatementType)) + "#Direction"
                        };
            // Bank Statement Type

            RcnP2Data = new RcnPrm
                            {
                                Code = "Data",
                                Name = "Data",
                                PrmType = typeof(string).FullName
                            }; // Rule Data

            // Like Data, this parameter has no PropertyPath, so nothing in this definition ties it
            // to an entity property.
            RcnP8 = new RcnPrm
                            {
                                Code = "Bool",
                                Name = "Boolean parameter",
                                PrmType = typeof(bool).FullName
                            }; // Rule Data
            #endregion

            // All thirteen parameters are saved together before any is added to a rule's Params
            // collection.
            prmRepo.Update(new[] { RcnP1Acc, RcnP1RDate, RcnP1RDir, RcnP1DiscrLimit, RcnP2Data, RcnP3GlTp, RcnP4BnkStTp, RcnP3GlTp2, RcnP4BnkStTp2, RcnP5, RcnP6, RcnP7, RcnP8 });

            // Begin receives the four predefined parameters, ComposeRecord and End receive only
            // Acc and ReconDate, and the other nine parameters are attached to no rule here.
            rlBegin.Params.Add(RcnP1Acc);
            rlBegin.Params.Add(RcnP1RDate);
            rlBegin.Params.Add(RcnP1RDir);
            rlBegin.Params.Add(RcnP1DiscrLimit);

            RlRecMetaRuleC1.Params.Add(RcnP1Acc);
            RlRecMetaRuleC1.Params.Add(RcnP1RDate);

            rlEnd.Params.Add(RcnP1Acc);
            rlEnd.Params.Add(RcnP1RDate);

            // The three rules are saved after their Params collections change, inside the same
            // transaction opened by InitData.
            rulesRepo.Update(new[] { rlBegin, RlRecMetaRuleC1, rlEnd });
        }

        /// <summary>
        /// Each ReportStore call pairs a .rpt file name with a report record giving its code,
        /// description and the full name of the model type it reads. RcnRptModelMaster backs the
        /// first two reports, RecByCompanyRptModel the next two and RcnVerifyBalRptModel the last.
        /// The last one's code, VerifyBalances, differs from its file name.
        /// </summary>
        private static void PopulateReportsData()
        {
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                                                                   {
                                                                       CrystalReportManager.ReportStore<RcnBsdReport, RcnBsdReportFileStore>(
                                                                           "RecByAccounts.rpt",
                                                                           new RcnBsdReport
                                                                               {
                                                                                   Code = "RecByAccounts",
                                                                                   Description = "Reconciliation By Accounts Report",
                                                                                   MainEntity =
                                                                                       typeof (RcnRptModelMaster).FullName
                                                                               });
                                                                       CrystalReportManager.ReportStore<RcnBsdReport,RcnBsdReportFileStore>(
                                                                           "RecByAccountsEntriesSummary.rpt",
                                                                           new RcnBsdReport
                                                                               {
                                                                                   Code = "RecByAccountsEntriesSummary",
                                                                                   Description =
                                                                                       "Reconciliation By Accounts - Summary Report",
                                                                                   MainEntity =
                                                                                       typeof (RcnRptModelMaster).FullName
                                                                               });
                                                                       CrystalReportManager.ReportStore<RcnBsdReport, RcnBsdReportFileStore>(
                                                                           "RecByAccountsSummary.rpt",
                                                                           new RcnBsdReport
                                                                               {
                                                                                   Code = "RecByAccountsSummary",
                                                                                   Description =
                                                                                       "Reconciliation By Accounts - Summary Report",
                                                                                   MainEntity =
                                                                                       typeof (RecByCompanyRptModel).
                                                                                       FullName
                                                                               });
                                                                       CrystalReportManager.ReportStore<RcnBsdReport, RcnBsdReportFileStore>(
                                                                           "RecByCompaniesSummary.rpt",
                                                                           new RcnBsdReport
                                                                               {
                                                                                   Code = "RecByCompaniesSummary",
                                                                                   Description =
                                                                                       "Reconciliation By Companies - Summary Report",
                                                                                   MainEntity =
                                                                                       typeof (RecByCompanyRptModel).
                                                                                       FullName
                                                                               });
                                                                       CrystalReportManager.ReportStore<RcnBsdReport, RcnBsdReportFileStore>(
                                                                           "RecVerifyBalances.rpt",
                                                                           new RcnBsdReport
                                                                               {
                                                                                   Code = "VerifyBalances",
                                                                                   Description =
                                                                                       "Verify Balances Report",
                                                                                   MainEntity =
                                                                                       typeof(RcnVerifyBalRptModel).
                                                                                       FullName
                                                                               });
                                                                   });
        }
    }
}
