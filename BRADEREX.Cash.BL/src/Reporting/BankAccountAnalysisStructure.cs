/*
 * Declares the unbound analysis structure for bank accounts, tied to the Account2Cash setup type
 * and typed by BankAccountAnalysisRptRights. The NHibernate map, base map and validator classes
 * are empty and take all their behavior from their generic base types.
 */
using System;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting.Filters;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Reporting
{
    [ClassId("88293004-A65C-4E87-90CB-30AF9981CB3C")]
    [EntityCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, 6)]
    public class BankAccountAnalysisStructure : EntityUnboundStructure<BankAccountAnalysisRptRights>
    {
        public static readonly System.Type STRUCTURE_FOR_TYPE =typeof(Setup.Account2Cash);

        /// <summary>
        /// Passes the SUFFIX key and the Account2Cash type to the base class, so each instance is
        /// bound to that setup type.
        /// </summary>
        public BankAccountAnalysisStructure() : base(SUFFIX, STRUCTURE_FOR_TYPE)
        {
        }

        public const string SUFFIX = "BANK_ACCOUNT_ANALYSIS";
    }

    public class BankAccountAnalysisStructureNHibMap : EntityUnboundStructureNhibMap<BankAccountAnalysisStructure>
    {
    }

    public class BankAccountAnalysisStructureMap : EntityUnboundStructureBaseMap<BankAccountAnalysisStructure>
    {
    }

    public class BankAccountAnalysisStructureValidator : EntityUnboundStructureValidatorBase<BankAccountAnalysisStructure>
    {
    }
}
