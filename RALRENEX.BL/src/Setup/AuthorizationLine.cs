/*
 * Declares the authorization financial line and the companion types the framework needs for it:
 * rights, right definition, JSON processor and configuration, NHibernate map, validator,
 * repository, business logic, tree comparer and user-defined fields. Almost every one is an empty
 * subclass of a generic financial-line base, closed over AuthorizationLine and
 * AuthorizationLineSchedule, so all storage, validation, import/export and cash-flow behaviour
 * comes from those bases. The few overrides are the only points where an authorization line
 * differs from other financial lines. Adding a variant of this line means repeating the whole set
 * with the new entity and schedule types.
 */
using System;
using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;

using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Modularity;

using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using RALRENEX.BL.Data;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Data.Transactions;
using MiroLin.Tech.BL.ExportImport.JSON;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;

namespace RALRENEX.BL.Setup
{
    #region Entity

    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("AuthorizationLine", typeof(SR))]
    [ClassId("BBDED906-516C-4112-9401-C538A1AED83F")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI), EntityUsage.AllPossible, false, 111)]
    public class AuthorizationLine : BaseFinancialLine<AuthorizationLine, AuthorizationLineSchedule>
    {
        /// <summary>
        /// Overrides the virtual category of BaseFinancialLine with an initializer, so every new
        /// authorization line starts as Investment; the protected setter keeps outside code from
        /// changing it.
        /// </summary>
        public override DITransactionCategory Category { get; protected set; } = DITransactionCategory.Investment;
    
    }
    #endregion

    #region RightsSets

    [ClassId("85CFF8EF-B87B-40EF-9309-7ABD69938E10")]
    public class AuthorizationLineRights:CrudRights<AuthorizationLine>
    {
        /// <summary>
        /// The rights node name is read from the SR resource on every access, so it follows the
        /// current localization rather than being fixed when the object is created.
        /// </summary>
        public override string NodeName
        {
            get { return SR.AuthorizationLine; }
        }
    }
    #endregion

    #region RightDefs
 
    [ClassId("6777C288-59A6-4C96-BC59-0B18D6357158")]
    public class AuthorizationLineRightDef : RepositoryFunctionalRightDef<AuthorizationLine,long,IRepositoryExtended<AuthorizationLine,long>, AuthorizationLineRights>
    {
    }
    #endregion

    #region JSONProcessors

   

    public class AuthorizationLineJSONImportExportProcessor : FinLineJSONImportExportProcessor<AuthorizationLine, AuthorizationLineSchedule>
    {
    }

    #endregion

    #region JSONConfigurations

   
    public class AuthorizationLineJSONExportImportConfiguration : JSONExportImportConfiguration<AuthorizationLine>
    {
        /// <summary>
        /// Both directions are switched on here; leaving out either call leaves that direction at
        /// whatever the base configuration defaults to.
        /// </summary>
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
    #endregion

    #region NHibMaps

 
    public class AuthorizationLineNhibMap : BaseFinancialLineNHibMap<AuthorizationLine, AuthorizationLineSchedule>
    {
        /// <summary>
        /// The string passed to the base constructor is the only thing this map contributes; every
        /// mapped property comes from BaseFinancialLineNHibMap.
        /// </summary>
        public AuthorizationLineNhibMap() : base("AUTHLN")
        {
                
        }
    }
    #endregion

    #region validators
    public class AuthorizationLineValidator : BaseFinancialLineValidator<AuthorizationLine>
    {

    }

    #endregion

    #region Repositories
    public class AuthorizationLineRepository : FinLineRepository<AuthorizationLine, AuthorizationLineSchedule>
    {
        /// <summary>
        /// The business logic is received as a Lazy, so it is not created until the base repository
        /// first reads its Value.
        /// </summary>
        public AuthorizationLineRepository(Lazy<IFinLineBaseBL<AuthorizationLine>> finLineBL) : 
            base(finLineBL)
        {

        }

    }
    #endregion

    #region bL

    public class AuthorizationLineBL : FinLineBaseBL<AuthorizationLine,AuthorizationLineSchedule>
    {
 
        /// <summary>
        /// The cash-flow repository is likewise wrapped in Lazy and created only on first use by
        /// the base.
        /// </summary>
        public AuthorizationLineBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo) : base(cashFlowRepo)
        {

        }

        /// <summary>
        /// A constant false, so any base logic that branches on IsFinancing always takes the
        /// non-financing path for this line.
        /// </summary>
        public override bool IsFinancing()
        {
            return false;
        }

        /// <summary>
        /// Supplies the origin value the base class asks for when it needs to tag cash flows that
        /// come from this line type.
        /// </summary>
        protected override IOriginInstance GetCashFlowOrigin()
        {
            return StatementOriginDI.AuthorizationLine;
        }
    }

 
    #endregion

    #region TreeComparer

    public class AuthorizationLineTreeComparer : BaseFinancialLineTreeComparer<AuthorizationLine, AuthorizationLineSchedule>
    {
    }
    #endregion

    #region UDF

    [ClassId("B6C28F8D-26AE-4778-B4FD-C9148B5CD01C")]
    public class AuthorizationLineUDF : EntityUDF<AuthorizationLine, long>
    {
    }

    #endregion

    #region UDFNHibMap

    public class AuthorizationLineUDFNhibMap : EntityUDFNhibMap<AuthorizationLineUDF, AuthorizationLine, long>
    {
    }

    #endregion

    #region UDFValidation

    public class AuthorizationLineUDFValidator : EntityUDFValidator<AuthorizationLineUDF, AuthorizationLine, long>
    {
    }

    #endregion
}
