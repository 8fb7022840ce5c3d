/*
 * Seeds example reconciliation setup. It reads existing accounts, GL types and bank statement
 * types by code, then builds and saves rules, processes and per-account process parameter sets in
 * one transaction. Each rule combines named criteria with filter, comparison, grouping and
 * group-record scripts that refer to those names. Parameterised rules also refer to the shared
 * parameters RcnP3GlTp and RcnP4BnkStTp from DBInitializerRec. The ids of the looked-up types go
 * either into the script text or into per-process parameter values. Saves follow reference order:
 * rules first, then the processes that list them, then the parameter sets that bind each process
 * to an account.
 */
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace Presentation.Test
{
    public partial class DBInitializerRecTests : IDBInitializer
    {
        /// <summary>
        /// Seeds the reconciliation rules, the two processes P1 and P2, and the assignment of each
        /// process to one test account. Every save runs inside one transaction, so a failure at any
        /// step leaves none of this data behind.
        /// </summary>
        public void InitDataExample()
        {
            // The accounts, GL types and bank statement types looked up here must already exist.
            // FirstOrDefault returns null for a missing code, and the first dereference of that
            // null (.Id or .Master) throws inside the transaction.
            var accr1 = IocContainer.Get<IRepository<Account2Rec, long>>();
            // Account2Rec rows are matched through their Master's Code, so the query goes from the
            // reconciliation account to its master record. The result is used twice further down:
            // in the Description of the P1 parameter set, through Master.Code, and as the only
            // entry in that set's Accounts. A missing CMP1ACC1 therefore fails at that Description
            // line, after all rules and both processes have been written within the transaction.
            var accCmp1Acc1Rec = accr1.Queryable.FirstOrDefault(accr => accr.Master.Code == "CMP1ACC1");

            // The same Account2Rec repository serves a second lookup. This account is bound to P2,
            // while CMP1ACC1 is bound to P1, so the two processes each run against a different
            // account. Nothing in the rules themselves refers to either account; the link exists
            // only through the parameter sets at the end.
            var accPaeur01 = accr1.Queryable.FirstOrDefault(accr => accr.Master.Code == "PAEUR01");


            // GL types are keyed by short. Only their Id is read later, either concatenated into
            // the filter text of simplified rules or turned into a parameter value string for P1.
            IRepository<GlType, short> glTpr = IocContainer.Get<IRepository<GlType, short>>();
            // ARTST1 feeds the most rules. Its id is the GL parameter value that P1 passes to r1,
            // u1 and TP_BNK_GRP_BY_DOCNB, and it is written directly into the GL filters of
            // SIMPL_EXACT and SIMPL_CORELATED_GRP.
            GlType glTpTst1 = glTpr.Queryable.FirstOrDefault(gla => gla.Code == "ARTST1");
            // ARTST2 is the GL side of SIMPL_CORELATED_WITH_F_DD and
            // SIMPL_PURE_CORELATED_BY_TR_DATE, and both of those rules pair it with bank type
            // 03ARTST3C.
            GlType glTpTst2 = glTpr.Queryable.FirstOrDefault(gla => gla.Code == "ARTST2");
            // ARTST3 is the GL side of SIMPL_CHK and SIMPL_DOC, the first two rules that P2 runs
            // before SIMPL_GRP_ALL.
            GlType glTpTst3 = glTpr.Queryable.FirstOrDefault(gla => gla.Code == "ARTST3");
            // ARTST4 is used only by SIMPL_GRP_ALL, together with bank type 04ARTST4C, so that
            // rule works on a type pair that no other rule in this file names.
            GlType glTpTst4 = glTpr.Queryable.FirstOrDefault(gla => gla.Code == "ARTST4");

            // Seven bank statement types are read from this one repository. Like the GL types,
            // they are looked up before DoInTransaction starts, and their ids are read only inside
            // the lambda, where they are written into scripts or parameter values.
            var bnkStTpr = IocContainer.Get<IRepository<BnkStatementType, short>>();
            // 01ARTST1C is never written into a script. Its id reaches the rules only as the
            // RcnP4BnkStTp value that P1 supplies to r1, u1 and TP_BNK_GRP_BY_DOCNB.
            BnkStatementType bnkTpTst1C = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "01ARTST1C");
            // 02ARTST2C is used in three places: the SIMPL_EXACT bank filter, that rule's second
            // group record condition, and the first-entity filter of the cancellation rule
            // SIMPL_C1_TP_DOCNB_DATE.
            BnkStatementType bnkTpTst2C = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "02ARTST2C");
            // 01ARTST1D is used once, as the second id in the comma-joined bank type value that P1
            // gives TP_BNK_GRP_BY_DOCNB. If 1C had id 4 and 1D had id 7, that value would read
            // "4,7".
            BnkStatementType bnkTpTst1D = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "01ARTST1D");
            // 01ARTST1U is the bank side of SIMPL_EXACT, where it is also the first group record
            // condition, and the bank side of SIMPL_CORELATED_GRP.
            BnkStatementType bnkTpTst1U = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "01ARTST1U");
            // 03ARTST3C is the most shared bank type. SIMPL_CORELATED_WITH_F_DD, SIMPL_CHK,
            // SIMPL_DOC and SIMPL_PURE_CORELATED_BY_TR_DATE all filter on it, against GL type 2 or
            // GL type 3.
            BnkStatementType bnkTpTst3C = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "03ARTST3C");
            // 04ARTST4C is used only by SIMPL_GRP_ALL.
            BnkStatementType bnkTpTst4C = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "04ARTST4C");
            // The bank statement type coded "99" is the counterpart side of the bank-to-bank
            // offset rule SIMPL_C1_TP_DOCNB_DATE.
            BnkStatementType bnks99 = bnkStTpr.Queryable.FirstOrDefault(gla => gla.Code == "99");


            // These class ids prefix every field reference in the scripts, as "{classId#Field}".
            // They are resolved once, outside the transaction, because they do not depend on
            // stored data.
            string bnkStClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BRADEREX.Reconciliation.BL.Data.BnkStatement));
            // The GL class id is used in every criterion with IsEnt1 = false except those of
            // SIMPL_C1_TP_DOCNB_DATE, whose second side also reads bank statements. If the id were
            // "12", a GL type criterion script would read "{12#GlTp.Id}", that is, the class id, a
            // '#', and a property path on that class.
            string glStClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BRADEREX.Reconciliation.BL.Data.GlStatement));

            // Rules are saved before the processes that reference them, and processes before the
            // parameter sets that reference them. This keeps every referenced object persisted by
            // the time its owner is written.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                #region Recon Rules

                #region TP_AND_CHK
                // Matches bank to GL by statement type and cheque number. Which types apply is set
                // per process through the parameters RcnP4BnkStTp and RcnP3GlTp.
                var r1 = new RcnRule()
                {
                    Code = "TP_AND_CHK",
                    RuleType = RuleType.Reconciliation,
                    Description = "By statement type and check number",
                    StatementRelation = StatementRelation.Paramaters,
                    UseSmartGrouping = false,
                    Params =
                    {
                        DBInitializerRec.RcnP3GlTp,
                        DBInitializerRec.RcnP4BnkStTp
                    },
                    Criterias =
                    {
                        new Criteria()
                        {
                            // IsEnt1 = true marks a criterion as evaluated on the first entity
                            // (bank statements here), and false marks the second entity (GL
                            // statements).
                            IsEnt1 = true,
                            Name = "CrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkChk",
                            Script = string.Format(Cult.Inv(),
                                "(String)CASE WHEN PATINDEX('%[^~]%',{0}) >1 THEN RTRIM(SUBSTRING({0}, PATINDEX('%[^~]%',{0}), CHARINDEX('~',{0}, PATINDEX('%[^~]%',{0}))-PATINDEX('%[^~]%',{0}))) ELSE {0} END",
                                "{" + bnkStClassId + "#ChequeNB}"
                            ),
                            IsFree = true
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlChk",
                            Script = "RTRIM({" + glStClassId + "#ChequeNB})",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // The bank filter uses IN, so the parameter value may hold a
                            // comma-separated list of type ids. The GL filter below uses "=", so
                            // it needs a single id.
                            IsEnt1 = true,
                            Script = "{CrBnkTp} IN ({@" + DBInitializerRec.RcnP4BnkStTp.Code + "})",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{CrGlTp} = {@" + DBInitializerRec.RcnP3GlTp.Code + "}",
                            IsAdvanced = false
                        },
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // This is the only comparison and it is not optional, so an unequal
                            // cheque number means no match.
                            Script = "{CrBnkChk} = {CrGlChk}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    }
                };
                #endregion

                #region TP_AND_DATE_AND_DOCNB
                // Document number must match (Num 1, mandatory). Transaction date is compared
                // second and is optional, so it does not block a match when it differs.
                var u1 = new RcnRule()
                {
                    Code = "TP_AND_DATE_AND_DOCNB",
                    RuleType = RuleType.Reconciliation,
                    Description = "By statement type and DocumentNB and TrnDate(optional)",
                    StatementRelation = StatementRelation.Paramaters,
                    UseSmartGrouping = false,
                    Params =
                    {
                        DBInitializerRec.RcnP3GlTp,
                        DBInitializerRec.RcnP4BnkStTp
                    },
                    Criterias =
                    {
                        new Criteria()
                        {
                            // Criterion names such as CrBnkTp repeat across rules. Within u1, the
                            // filters and comparisons below refer only to names declared in this
                            // rule's own list. The two TrnDate criteria serve only the optional
                            // second comparison, and the two DocumentNB criteria serve the
                            // mandatory first one.
                            IsEnt1 = true,
                            Name = "CrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkTrnDate",
                            Script = "{" + bnkStClassId + "#TrnDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTrnDate",
                            Script = "{" + glStClassId + "#TrnDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "{" + glStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // This filter compares with "=" rather than IN, so RcnP4BnkStTp is
                            // expected to be a single type id for this rule.
                            IsEnt1 = true,
                            Script = "{CrBnkTp} = {@" + DBInitializerRec.RcnP4BnkStTp.Code + "}",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{CrGlTp} = {@" + DBInitializerRec.RcnP3GlTp.Code + "}",
                            IsAdvanced = false
                        },
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // Each comparison script sets one bank criterion equal to one GL
                            // criterion, and Num orders the comparisons. Worked case: a bank
                            // DocumentNB "A12" dated the 3rd and a GL "A12" dated the 4th pass Num
                            // 1 and differ only on the optional Num 2. A GL row with "A13" fails
                            // Num 1 whatever its date is.
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        },
                        new Compar()
                        {
                            Script = "{CrBnkTrnDate} = {CrGlTrnDate}",
                            Num = 2,
                            IsAdvanced = false,
                            IsOptional = true
                        }
                    }
                };
                #endregion

                #region TP_BNK_GRP_BY_DOCNB

                // Same criteria as the DocumentNB part of u1, but without the date comparison.
                var tpBnkGrpByDocNb = new RcnRule()
                {
                    Code = "TP_BNK_GRP_BY_DOCNB",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "By statement type's & Bank statement grouped by DocumentNB",
                    StatementRelation = StatementRelation.Paramaters,
                    UseSmartGrouping = false,
                    Params =
                    {
                        DBInitializerRec.RcnP3GlTp,
                        DBInitializerRec.RcnP4BnkStTp
                    },
                    Criterias =
                    {
                        new Criteria()
                        {
                            // The criteria are u1's list without the two TrnDate entries, in the
                            // same order, so the filters and the single comparison below reuse
                            // u1's script texts unchanged. No Grouping list or grouping type is
                            // set on this rule.
                            IsEnt1 = true,
                            Name = "CrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "{" + glStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // This filter compares with "=". P1 passes two comma-separated bank
                            // type ids for this parameter.
                            IsEnt1 = true,
                            Script = "{CrBnkTp} = {@" + DBInitializerRec.RcnP4BnkStTp.Code + "}",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{CrGlTp} = {@" + DBInitializerRec.RcnP3GlTp.Code + "}",
                            IsAdvanced = false
                        },
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // With one mandatory comparison on the raw DocumentNB, a bank row
                            // "INV9" can pair only with a GL row whose DocumentNB is also "INV9".
                            // Both sides have first been narrowed by the two parameter filters
                            // above.
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                };

                #endregion

                // The rules are built first and saved together in a single Update call further
                // down.
                IRepository<RcnRule, long> rr = IocContainer.Get<IRepository<RcnRule, long>>();

                #region SIMPL_GRP_ALL

                // A simplified rule with fixed type ids written into the filters instead of
                // parameters. Both sides use Manual grouping with the script "*".
                var SIMPL_GRP_ALL = new RcnRule()
                {
                    Code = "SIMPL_GRP_ALL",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule by statement type group all",
                    IsSimplifiedRule = true,
                    Ent1GroupingType = RcnRuleGroupingType.Group,
                    Ent2GroupingType = RcnRuleGroupingType.Group,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // The simplified rules here set no Params and no StatementRelation, so
                            // their filters do not use {@...} placeholders. Instead, the type ids
                            // read before the transaction are concatenated into the text, and a
                            // saved rule keeps the ids as they were when it was seeded.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Ids are formatted with ToStringInvariant so the script text holds
                            // plain digits regardless of the current culture.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst4C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst4.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // Script "*" on both sides, with no comparison, groups every filtered
                            // record of that side together.
                            IsEnt1 = true,
                            IsCorrelated = false,
                            Script = "*"
                        },
                        new Grouping()
                        {
                            IsEnt1 = false,
                            IsCorrelated = false,
                            Script = "*"
                        },
                    },
                };
                #endregion

                #region SIMPL_EXACT

                // Bank records are grouped by document number using OneToOneGrouping and compared
                // to GL on DocumentNB. The GL side has no grouping type set.
                var SIMPL_EXACT = new RcnRule()
                {
                    Code = "SIMPL_EXACT",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule with exact grouping",
                    IsSimplifiedRule = true,
                    Ent1GroupingType = RcnRuleGroupingType.Exact,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // Ent1GroupingType is Exact, and Ent2GroupingType is left at its
                            // default. The DocumentNB criteria keep the unprefixed names
                            // CrBnkDocNB and CrGlDocNB even though this is a simplified rule, and
                            // the grouping and comparison below refer to them by those names.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "{" + glStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // The two ids are joined with " , " into one SQL IN list.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst1U.Id.ToStringInvariant() + " , "+ bnkTpTst2C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst1.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // The comparison key is the same criterion that serves as the bank
                            // grouping key below. A bank group formed on document number, for
                            // example all 1U and 2C rows with DocumentNB "X5", is therefore
                            // compared against GL type 1 rows whose DocumentNB is also "X5".
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // Bank rows are grouped on the document number criterion named below;
                            // the name must match a bank-side criterion Name exactly.
                            IsEnt1 = true,
                            IsCorrelated = false,
                            Script = "{CrBnkDocNB}"
                        }
                    },
                    GrpRecordCond =
                    {
                        new GroupRecordCond()
                        {
                            // The group record conditions are numbered 1 and 2, one for each bank
                            // type in the filter, type 1U and type 2C.
                            IsEnt1 = true,
                            IsAdvanced = false,
                            Num = 1,
                            Script = "{SimplCrBnkTp} = "+bnkTpTst1U.Id.ToStringInvariant()
                        },
                        new GroupRecordCond()
                        {
                            IsEnt1 = true,
                            IsAdvanced = false,
                            Num = 2,
                            Script = "{SimplCrBnkTp} = "+bnkTpTst2C.Id.ToStringInvariant()
                        }
                    },
                    
                };
                #endregion

                #region SIMPL_CORELATED_GRP

                // A GL-side correlated grouping: GL records are grouped relative to a bank
                // record's value date instead of by a fixed key.
                var SIMPL_CORELATED = new RcnRule()
                {
                    Code = "SIMPL_CORELATED_GRP",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule with correlated filter (correlated grouping)",
                    IsSimplifiedRule = true,
                    
                    Ent2GroupingType = RcnRuleGroupingType.Group,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // Only Ent2GroupingType is set, so the bank side keeps its default
                            // grouping type. The GL value-date criterion is named SimpleCrFltE2_1
                            // rather than taking the CrGl prefix, and the correlated grouping
                            // below must use that exact name.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "{" + glStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrVDate",
                            Script = "{" + bnkStClassId + "#ValueDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimpleCrFltE2_1",
                            Script = "{" + glStClassId + "#ValueDate}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // The pair of bank type 1U and GL type 1 overlaps SIMPL_EXACT, which
                            // also covers 2C, and P1 runs both rules at Order 4.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst1U.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst1.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // Traced case: a bank row with value date the 10th and DocumentNB "D1"
                            // is set against GL rows "D1" dated the 8th and the 12th. The
                            // correlated grouping admits only the 8th, because it is earlier than
                            // the 10th, and the comparison then still requires equal document
                            // numbers.
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // A correlated script may reference criteria from both sides. Here a
                            // GL value date must be earlier than the bank value date.
                            IsEnt1 = false,
                            IsCorrelated = true,
                            Script = "{SimpleCrFltE2_1} < {CrVDate}"
                            
                        }
                    },
                };
                #endregion

                #region SIMPL_CORELATED_WITH_F_DD

                // Both document numbers are transformed before comparing. For the GL side,
                // SUBSTRING(x, 1, 5) keeps the first five characters, so "ABCDE123" becomes
                // "ABCDE".
                var SIMPL_CORELATED_WITH_F_DD = new RcnRule()
                {
                    Code = "SIMPL_CORELATED_WITH_F_DD",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule with correlated DD filter and functions",
                    IsSimplifiedRule = true,
                    Ent2GroupingType = RcnRuleGroupingType.Group,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // The bank DocumentNB passes through dbo.StrTrim, a database function
                            // called with '*' and 'Both', so that function must exist in the
                            // target database for the script to run. The value-date criteria keep
                            // the same names as in SIMPL_CORELATED_GRP, so the correlated
                            // condition below reads like the one there.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "dbo.StrTrim( {" + bnkStClassId + "#DocumentNB} , '*', 'Both' )",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "SUBSTRING( {" + glStClassId + "#DocumentNB}, 1, 5 )",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrVDate",
                            Script = "{" + bnkStClassId + "#ValueDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimpleCrFltE2_1",
                            Script = "{" + glStClassId + "#ValueDate}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Bank type 3C and GL type 2 are also the filter pair of
                            // SIMPL_PURE_CORELATED_BY_TR_DATE, and P1 runs both rules at Order 5.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst3C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst2.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // The comparison uses the transformed criteria, not the raw fields. A
                            // GL number shorter than five characters is kept whole by SUBSTRING.
                            // With the correlated window below, a bank value date of the 10th
                            // admits GL value dates from the 8th to the 12th, because
                            // ABS(DATEDIFF) is at most 2 for those dates. The 7th gives 3 and is
                            // left out.
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // GL records are first grouped by the truncated document number. The
                            // correlated condition below then limits them to a date window.
                            IsEnt1 = false,
                            IsCorrelated = false,
                            Script = "{CrGlDocNB}"

                        },
                        new Grouping()
                        {
                            IsEnt1 = false,
                            IsCorrelated = true,
                            Script = "ABS(DATEDIFF( Day , {SimpleCrFltE2_1} , {CrVDate} )) <= 2"

                        }
                    },
                };

                #endregion

                #region SIMPL_CHK

                // SIMPL_CHK and SIMPL_DOC filter on the same type pair, 3C and GL type 3. P2 runs
                // SIMPL_CHK at a higher priority than SIMPL_DOC.
                var SIMPL_CHK = new RcnRule()
                {
                    Code = "SIMPL_CHK",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule by Check number only",
                    IsSimplifiedRule = true,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // No grouping types, Grouping list or Params are set. Unlike r1, whose
                            // bank script reshapes cheque numbers that start with '~' and
                            // right-trims the GL ones, these criteria read ChequeNB as stored on
                            // both sides.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkChkNB",
                            Script = "{" + bnkStClassId + "#ChequeNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlChkNB",
                            Script = "{" + glStClassId + "#ChequeNB}",
                            IsAdvanced = false
                        },
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // This is the same type pair as SIMPL_DOC: bank type 3C against GL
                            // type 3.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst3C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst3.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // This single comparison is the whole matching condition beyond the
                            // two type filters, because the rule sets no grouping entries or
                            // grouping types.
                            Script = "{CrBnkChkNB} = {CrGlChkNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                };

                #endregion

                #region SIMPL_DOC

                // Same filters as SIMPL_CHK, but matching on document number instead of cheque
                // number.
                var SIMPL_DOC = new RcnRule()
                {
                    Code = "SIMPL_DOC",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule by Doc number only",
                    IsSimplifiedRule = true,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // The four criteria repeat SIMPL_CHK's first two entries. Only the
                            // third and fourth differ, reading DocumentNB instead of ChequeNB.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlDocNB",
                            Script = "{" + glStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // This is the same type pair as SIMPL_CHK. Both rules are saved once
                            // with the others, and P2 is the only process that lists either of
                            // them.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst3C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst3.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // Unlike u1 and SIMPL_C1_TP_DOCNB_DATE, this rule has no optional date
                            // comparison after the document number.
                            Script = "{CrBnkDocNB} = {CrGlDocNB}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        }
                    },
                };

                #endregion

                #region SIMPL_PURE_CORELATED_BY_TR_DATE

                // This rule has no comparison. Pairing relies only on the correlated grouping,
                // which requires equal transaction dates.
                var SIMPL_PURE_CORELATED_BY_TR_DATE = new RcnRule()
                {
                    Code = "SIMPL_PURE_CORELATED_BY_TR_DATE",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Simple rule with only correlation bt Trndate",
                    IsSimplifiedRule = true,
                    Ent2GroupingType = RcnRuleGroupingType.Group,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // Criteria may be declared in any order. Here the GL date CrTDate
                            // comes before the bank date, and the correlated grouping refers to
                            // both by name, not by position.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrTDate",
                            Script = "{" + glStClassId + "#TrnDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "SimpleCrFltE1_2",
                            Script = "{" + bnkStClassId + "#TrnDate}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Worked case: a bank 3C row dated the 3rd is set against GL type 2
                            // rows dated the 3rd and the 4th. The correlated equality keeps the GL
                            // row dated the 3rd and drops the one dated the 4th, and no comparison
                            // follows.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN (" + bnkTpTst3C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN (" + glTpTst2.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // SimpleCrFltE1_2 is a bank criterion and CrTDate a GL criterion. The
                            // names do not follow the Bnk/Gl pattern of the other rules.
                            IsEnt1 = true,
                            IsCorrelated = true,
                            Script = "{SimpleCrFltE1_2} = {CrTDate}"
                        }
                    },
                };

                #endregion

                #region SIMPL_C1_TP_DOCNB_DATE

                // This rule has RuleType.Ent1Cancellation, and every criterion on both sides reads
                // bank statements. It offsets bank entries of type 2C against bank entries of type
                // "99", not against the GL.
                var SIMPL_C1_TP_DOCNB_DATE = new RcnRule()
                {
                    Code = "SIMPL_C1_TP_DOCNB_DATE",
                    RuleType = RuleType.Ent1Cancellation,
                    Description =
                        "Simple cancelation rule by statement type and DocumentNB and TrnDate(optional)",
                    IsSimplifiedRule = true,
                    Ent1GroupingType = RcnRuleGroupingType.One,
                    Ent2GroupingType = RcnRuleGroupingType.One,
                    UseSmartGrouping = false,
                    Criterias =
                    {
                        new Criteria()
                        {
                            // Each side needs its own criterion names (suffix 1 or 2), even though
                            // they read the same field, so the scripts can tell the two sides
                            // apart.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp1",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrBnkTp2",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkTrnDate1",
                            Script = "{" + bnkStClassId + "#TrnDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrBnkTrnDate2",
                            Script = "{" + bnkStClassId + "#TrnDate}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "CrBnkDocNB1",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrBnkDocNB2",
                            Script = "{" + bnkStClassId + "#DocumentNB}",
                            IsAdvanced = false
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Both filters read the bank statement table through different
                            // criterion names: the first entity is limited to type 2C, and the
                            // second entity to the type coded "99". Both grouping types are One.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp1} IN (" + bnkTpTst2C.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrBnkTp2} IN (" + bnks99.Id.ToStringInvariant() + ")",
                            IsAdvanced = false
                        }
                    },
                    Comparison =
                    {
                        new Compar()
                        {
                            // As in u1, the document number is mandatory and the transaction date
                            // is an optional second comparison.
                            Script = "{CrBnkDocNB1} = {CrBnkDocNB2}",
                            Num = 1,
                            IsAdvanced = false,
                            IsOptional = false
                        },
                        new Compar()
                        {
                            Script = "{CrBnkTrnDate1} = {CrBnkTrnDate2}",
                            Num = 2,
                            IsAdvanced = false,
                            IsOptional = true
                        }
                    }
                };
                #endregion

                #region MAN_SCRIPT_FOR_TRN_DATE

                // Accepts a bank transaction date equal to the GL date or one calendar day later.
                // The two bank-side grouping conditions below form the lower and upper bound.
                var MAN_SCRIPT_FOR_TRN_DATE = new RcnRule()
                {
                    Code = "MAN_SCRIPT_FOR_TRN_DATE",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Manual script for matching Bank (D and D + 1) and GL (D)",
                    StatementRelation = StatementRelation.Paramaters,
                    UseSmartGrouping = false,
                    IsSimplifiedRule = true,
                    Ent1GroupingType = RcnRuleGroupingType.Group,
                    Ent2GroupingType = RcnRuleGroupingType.One,
                    Params =
                    {
                        DBInitializerRec.RcnP3GlTp,
                        DBInitializerRec.RcnP4BnkStTp
                    },
                    Criterias =
                    {
                        #region Simple
                        new Criteria()
                        {
                            // Like the simplified rules, this one is marked IsSimplifiedRule.
                            // Unlike them, it declares Params, and its filters below substitute
                            // those Params rather than fixed ids. The two TrnDate criteria omit
                            // IsAdvanced, which leaves its default.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "SimpleCrFltE1_2",
                            Script = "{" + bnkStClassId + "#TrnDate}"
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTrnDate",
                            Script = "{" + glStClassId + "#TrnDate}"
                        }
                        #endregion
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // DATEDIFF(DAY, gl, bank) >= 0 means the bank date is not before the
                            // GL date. With the <= 1 below, a GL entry on the 5th matches bank
                            // entries on the 5th or 6th.
                            IsEnt1 = true,
                            IsAdvanced = true,
                            IsFree = true,
                            Script = "DATEDIFF(DAY, {CrGlTrnDate}, {SimpleCrFltE1_2}) >= 0"
                        },
                        new Grouping()
                        {
                            IsEnt1 = true,
                            IsAdvanced = true,
                            IsFree = true,
                            Script = "DATEDIFF(DAY, {CrGlTrnDate}, {SimpleCrFltE1_2}) <= 1"
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Both filters use IN, so a parameter value of "3,5" turns the bank
                            // filter into IN (3,5). The two grouping conditions above are
                            // bank-side entries, yet they read the GL criterion CrGlTrnDate as
                            // well as the bank one.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN ({@" + DBInitializerRec.RcnP4BnkStTp.Code + "})",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN  ({@" + DBInitializerRec.RcnP3GlTp.Code + "})",
                            IsAdvanced = false
                        }
                    },
                };
                #endregion

                #region MAN_SCRIPT_FOR_TRN_DATE_NO_WEEKENDS

                // Same as MAN_SCRIPT_FOR_TRN_DATE, except the day difference is counted in working
                // days, so a weekend between the two dates does not count.
                var MAN_SCRIPT_FOR_TRN_DATE_NO_WEEKENDS = new RcnRule()
                {
                    Code = "MAN_SCRIPT_FOR_TRN_DATE_NO_WEEKENDS",
                    RuleType = RuleType.Reconciliation,
                    Description =
                        "Manual script for matching Bank (D and D + 1) and GL (D) without weekends",
                    StatementRelation = StatementRelation.Paramaters,
                    UseSmartGrouping = false,
                    IsSimplifiedRule = true,
                    Ent1GroupingType = RcnRuleGroupingType.Group,
                    Ent2GroupingType = RcnRuleGroupingType.One,
                    Params =
                    {
                        DBInitializerRec.RcnP3GlTp,
                        DBInitializerRec.RcnP4BnkStTp
                    },
                    Criterias =
                    {
                        #region Simple
                        new Criteria()
                        {
                            // The criteria are identical to those of MAN_SCRIPT_FOR_TRN_DATE,
                            // names included. Only the two grouping scripts differ.
                            IsEnt1 = true,
                            Name = "SimplCrBnkTp",
                            Script = "{" + bnkStClassId + "#StatementTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "SimplCrGlTp",
                            Script = "{" + glStClassId + "#GlTp.Id}",
                            IsAdvanced = false
                        },
                        new Criteria()
                        {
                            IsEnt1 = true,
                            Name = "SimpleCrFltE1_2",
                            Script = "{" + bnkStClassId + "#TrnDate}"
                        },
                        new Criteria()
                        {
                            IsEnt1 = false,
                            Name = "CrGlTrnDate",
                            Script = "{" + glStClassId + "#TrnDate}"
                        }
                        #endregion
                    },
                    Grouping =
                    {
                        new Grouping()
                        {
                            // Working-day difference: total days, minus 2 per week boundary
                            // crossed, with adjustments when either date is DW = 1. DW = 1 is
                            // Sunday under SQL Server's default DATEFIRST of 7, and other
                            // DATEFIRST settings shift this. Example: GL on Friday, bank on Monday
                            // gives DD = 3 and WK = 1, so 3 - 2 = 1 and the pair falls inside
                            // 0..1.
                            IsEnt1 = true,
                            IsAdvanced = true,
                            IsFree = true,
                            Script = "DATEDIFF(DD, {CrGlTrnDate}, {SimpleCrFltE1_2}) - (DATEDIFF(WK, {CrGlTrnDate}, {SimpleCrFltE1_2}) * 2) - CASE WHEN DATEPART(DW, {CrGlTrnDate}) = 1 THEN 1 ELSE 0 END + CASE WHEN DATEPART(DW, {SimpleCrFltE1_2}) = 1 THEN 1 ELSE 0 END >= 0"
                        },
                        new Grouping()
                        {
                            IsEnt1 = true,
                            IsAdvanced = true,
                            IsFree = true,
                            Script = "DATEDIFF(DD, {CrGlTrnDate}, {SimpleCrFltE1_2}) - (DATEDIFF(WK, {CrGlTrnDate}, {SimpleCrFltE1_2}) * 2) - CASE WHEN DATEPART(DW, {CrGlTrnDate}) = 1 THEN 1 ELSE 0 END + CASE WHEN DATEPART(DW, {SimpleCrFltE1_2}) = 1 THEN 1 ELSE 0 END <= 1"
                        }
                    },
                    Filters =
                    {
                        new Filter()
                        {
                            // Traced: a GL date on a Friday and a bank date on the following
                            // Tuesday give DD 4 and WK 1. That yields 4 - 2 = 2, neither date has
                            // DW 1, and the upper condition <= 1 rejects the pair. A GL date and a
                            // bank date on the same Wednesday give 0 and pass both conditions.
                            IsEnt1 = true,
                            Script = "{SimplCrBnkTp} IN ({@" + DBInitializerRec.RcnP4BnkStTp.Code + "})",
                            IsAdvanced = false
                        },
                        new Filter()
                        {
                            IsEnt1 = false,
                            Script = "{SimplCrGlTp} IN  ({@" + DBInitializerRec.RcnP3GlTp.Code + "})",
                            IsAdvanced = false
                        }
                    },
                };
                #endregion

                // All thirteen rules are saved in one call. The processes below reference these
                // same instances, so the rules must be persisted first.
                rr.Update(new[] { r1, u1, tpBnkGrpByDocNb, SIMPL_GRP_ALL, SIMPL_EXACT, SIMPL_CORELATED, SIMPL_CORELATED_WITH_F_DD, SIMPL_CHK, SIMPL_DOC, SIMPL_PURE_CORELATED_BY_TR_DATE,
                    SIMPL_C1_TP_DOCNB_DATE, MAN_SCRIPT_FOR_TRN_DATE, MAN_SCRIPT_FOR_TRN_DATE_NO_WEEKENDS });

                #endregion

                #region Recon Processes

                #region P1

                // HandleEntryByOneRule is false here, whereas P2 sets it to true. Several rules
                // share the same Prio value.
                var p1 = new RcnProcess()
                {
                    Code = "P1",
                    Description = "Simple reconciliation process",
                    HandleEntryByOneRule = false,
                    IsFirstMatchReconciled = false,
                    AnalyzePrereconciled = false,
                    Rules =
                    {
                        new RcnProcess2Rule()
                        {
                            // RlRecMetaRuleC1 comes from DBInitializerRec, so it is expected to be
                            // already built there.
                            Order = 1,
                            Rule = DBInitializerRec.RlRecMetaRuleC1
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 1,
                            Rule = SIMPL_C1_TP_DOCNB_DATE
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 3,
                            Rule = r1,
                            ActualParamValues =
                            {
                                {DBInitializerRec.RcnP4BnkStTp.Code, bnkTpTst1C.Id.ToStringInvariant()},
                                {DBInitializerRec.RcnP3GlTp.Code, glTpTst1.Id.ToStringInvariant()},
                            }
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 3,
                            Rule = u1,
                            ActualParamValues =
                            {
                                {DBInitializerRec.RcnP4BnkStTp.Code, bnkTpTst1C.Id.ToStringInvariant()},
                                {DBInitializerRec.RcnP3GlTp.Code, glTpTst1.Id.ToStringInvariant()},
                            }
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 3,
                            Rule = tpBnkGrpByDocNb,
                            ActualParamValues =
                            {
                                {DBInitializerRec.RcnP4BnkStTp.Code, bnkTpTst1C.Id.ToStringInvariant()+","+bnkTpTst1D.Id.ToStringInvariant()},
                                {DBInitializerRec.RcnP3GlTp.Code, glTpTst1.Id.ToStringInvariant()},
                            }
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 3,
                            Rule = SIMPL_GRP_ALL,
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 4,
                            Rule = SIMPL_EXACT
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 4,
                            Rule = SIMPL_CORELATED
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 5,
                            Rule = SIMPL_CORELATED_WITH_F_DD
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 5,
                            Rule = SIMPL_PURE_CORELATED_BY_TR_DATE
                        }
                    }
                };

                // The same process repository saves both P1 and P2.
                var p1Save = IocContainer.Get<IRepository<RcnProcess, long>>();
                // P1 lists ten rule links with Order values 1, 3, 4 and 5, holding two to four
                // rules per value. Every rule it references except RlRecMetaRuleC1 was saved by
                // rr.Update above, within this same transaction.
                p1Save.Update(new[] { p1 });

                #endregion

                #region P2
                // P2 reuses the SIMPL_GRP_ALL instance that is already linked in P1, so both
                // processes point at the same saved rule.
                var p2 = new RcnProcess()
                {
                    Code = "P2",
                    Description = "Simple reconciliation process (Options 1)",
                    IsFirstMatchReconciled = false,
                    HandleEntryByOneRule = true,
                    AnalyzePrereconciled = false,
                    Rules =
                    {
                        new RcnProcess2Rule()
                        {
                            // Each of P2's three rules has its own Order, from 1 to 3. None of
                            // them needs ActualParamValues, because none declares Params.
                            Order = 1,
                            Rule = SIMPL_CHK
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 2,
                            Rule = SIMPL_DOC
                        },
                        new RcnProcess2Rule()
                        {
                            Order = 3,
                            Rule = SIMPL_GRP_ALL
                        }
                    }
                };

                // P2 is passed as a single entity here, while P1 went in as an array. Both go
                // through the same repository before the parameter sets refer to them.
                p1Save.Update(p2);
                #endregion

                #endregion

                #region Account process

                // Binds P1 to account CMP1ACC1. The reconciliation date is stored as a sliding
                // formula for the current date, so it is evaluated at run time rather than fixed
                // at seeding.
                var prmAccTestCmp1Acc1 = new BRADEREX.Reconciliation.BL.Setup.RcnProcessParams()
                {
                    Description = "Run P1 for Account " + accCmp1Acc1Rec.Master.Code,
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                    Processes =
                    {
                        new RcnProcess2Params()
                        {
                            // The p1 instance saved above is linked directly, rather than being
                            // found again by its code.
                            Process = p1,
                            Order = 1,
                        }
                    },
                    Accounts =
                    {
                        accCmp1Acc1Rec
                    }
                };

                // One repository instance saves both parameter sets.
                var pAcc = IocContainer.Get<IRepository<RcnProcessParams, long>>();
                // The CMP1ACC1 set is written before the PAEUR01 set is even built, so a missing
                // PAEUR01 account comes to light only after this write has run.
                pAcc.Update(new[] { prmAccTestCmp1Acc1 });

                // Binds P2 to account PAEUR01. This needs accPaeur01 to be non-null, because
                // Master.Code is read here.
                var prmAccPaeur01 = new RcnProcessParams()
                {
                    Description = "Run P2 for Account " + accPaeur01.Master.Code,
                    ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula(),
                    Processes =
                    {
                        new RcnProcess2Params()
                        {
                            // This links the p2 instance saved above with Order 1, the only
                            // process in this parameter set.
                            Process = p2,
                            Order = 1,
                        }
                    },
                    Accounts =
                    {
                        accPaeur01
                    }
                };

                // This is the last write in the lambda. Each of the two parameter sets holds
                // exactly one process and one account.
                pAcc.Update(new[] { prmAccPaeur01 });

                #endregion
            });
        }

    }
}
