/*
 * Defines a credit line entity as a financial line with its own schedule type, together with the
 * security, JSON, mapping, validation, repository, business-logic, tree-comparison and
 * user-defined-field classes that plug it into the generic financial-line framework. Most classes
 * are empty subclasses of generic bases parameterized by CreditLine and CreditLineSchedule, so
 * their behavior comes from those bases. The business-logic class adds two overrides. It reports
 * the line as financing, and it names the credit line statement origin for cash flows.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Modularity;
using System;

namespace RALRENEX.BL.Setup
{
    [ClassId("DD92DA6F-7CC3-4A1C-8584-3F756852518C")]
    [DisplayResource(new[] { typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR) })]
    [DisplayEntityName(nameof(CreditLine), typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI), EntityUsage.AllPossible, false, 110)]
    public class CreditLine : BaseFinancialLine<CreditLine, CreditLineSchedule>
    {
        // Overrides the base category with a protected setter, but this class never assigns it
        // here.
        public override Transaction.DITransactionCategory Category { get; protected set; }

        public CreditLine()
        {
        }
    }

    #region Security Rights

    [ClassId("61392164-A437-413E-A348-16570ED7A2E6")]
    public class CreditLineRights : CrudRights<CreditLine>
    {
        public override string NodeName
        {
            // The rights node label is the localized credit-line resource string.
            get { return SR.CreditLine; }
        }
    }

    #endregion

    #region Security Right Defs

    [ClassId("69A9EC05-C05B-4CBD-9D20-471705A43215")]
    public class CreditLineRightDef :
        RepositoryFunctionalRightDef<CreditLine, long, IRepositoryExtended<CreditLine, long>, CreditLineRights>
    {
        public CreditLineRightDef() { }
    }

    #endregion

    #region JSON

    public class CreditLineJSONImportExportProcessor : FinLineJSONImportExportProcessor<CreditLine, CreditLineSchedule>
    {
    }

    public class CreditLineJSONExportImportConfiguration : JSONExportImportConfiguration<CreditLine>
    {
        public override void Init()
        {
            // Both directions are enabled, so credit lines can be exported and imported as JSON.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    #endregion

    #region NHibMap

    public class CreditLineNhibMap : BaseFinancialLineNHibMap<CreditLine, CreditLineSchedule>
    {
        /// <summary>
        /// Passes the fixed string CRDTLN to the base map unchanged.
        /// </summary>
        public CreditLineNhibMap() : base("CRDTLN")
        {
        }
    }

    #endregion

    #region Validator

    public class CreditLineValidator : BaseFinancialLineValidator<CreditLine>
    { }

    #endregion

    #region BL

    public class CreditLineRepository : FinLineRepository<CreditLine, CreditLineSchedule>
    {
        /// <summary>
        /// The Lazy wrapper defers creating the business-logic object until its Value is first
        /// read.
        /// </summary>
        public CreditLineRepository(Lazy<IFinLineBaseBL<CreditLine>> finLineBL) : base(finLineBL)
        { }
    }

    public class CreditLineBL : FinLineBaseBL<CreditLine, CreditLineSchedule>
    {
        public CreditLineBL(
            Lazy<IRepository<CashFlow, long>> cashFlowRepo
            ) : base(cashFlowRepo)
        { }

        /// <summary>
        /// Returns true unconditionally, so every credit line counts as financing.
        /// </summary>
        public override bool IsFinancing()
        {
            return true;
        }

        protected override IOriginInstance GetCashFlowOrigin()
        {
            return StatementOriginDI.CreditLine;
        }
    }

    #endregion

    #region BL TreeComparer

    public class CreditLineTreeComparer : BaseFinancialLineTreeComparer<CreditLine, CreditLineSchedule>
    { }

    #endregion

    #region UDF

    [ClassId("2E8B823B-4E35-426C-ADA4-4CE59593E5CD")]
    public class CreditLineUDF : EntityUDF<CreditLine, long>
    {
    }

    public class CreditLineUDFNhibMap : EntityUDFNhibMap<CreditLineUDF, CreditLine, long>
    {
    }

    public class CreditLineUDFValidator : EntityUDFValidator<CreditLineUDF, CreditLine, long>
    {
    }

    #endregion
}
