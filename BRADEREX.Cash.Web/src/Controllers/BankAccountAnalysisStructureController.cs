/*
 * Provides the editing screen for bank account analysis structures and a fixed set of custom grid
 * cells for bank account analysis. The controller gets the edit entity from the base class, forces
 * its two lazy collections to load, and then detaches both the wrapper and the entity from the
 * session before returning the wrapper. The cell configuration builds its list on each call,
 * pairing a code with a lazily resolved localized name.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.Cash.Web.Controllers {
    /// <summary>
    /// The task code here is the same string that the cell configuration returns as its
    /// EntityPathSuffix.
    /// </summary>
    [DisplayEntityName(nameof(SR.BankAccountAnalysisStructure), typeof(SR))]
    [ControllerTaskCategory(
        typeof(SetupAnalysisCategoryCash),
        EntityUsage.None,
        false,
        null,
        "BANK_ACCOUNT_ANALYSIS",
        6
    )]
    public class BankAccountAnalysisStructureController
        : BaseEditController<BankAccountAnalysisStructure, BankAccountAnalysisStructure, long, BaseEntityUnboundStructureIndexModel<Account2Cash, BankAccountAnalysisStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<BankAccountAnalysisStructure>>, BankAccountAnalysisRptRights> {
        public BankAccountAnalysisStructureController(Lazy<IBaseEditControllerHelper<BankAccountAnalysisStructure, BankAccountAnalysisStructure, long>> filterControllerHelper) : base(filterControllerHelper) { }

        protected override object GetEntityForEdit(long id)
        {
            // The cast assumes the base class returns an EntityWithExtenders wrapper; any other
            // result throws InvalidCastException here.
            var entityWithExtenders = (EntityWithExtenders<BankAccountAnalysisStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(entityWithExtenders.Entity.Columns);
            NHibernateUtil.Initialize(entityWithExtenders.Entity.EntitySpecificParameters);
            // Both the wrapper and the entity are evicted, so the session stops tracking them and
            // changes made to the returned object are not written by a later flush.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            sessionHelper.Evict((IEntityWithExtenders)entityWithExtenders);
            ((ISesWrapper)sessionHelper).Evict((object)entityWithExtenders.Entity);

            // The caller gets the detached wrapper, not the bare entity.
            return entityWithExtenders;
        }
    }

    public class BankAccountAnalysisCustomCellsConfiguration : IPredefinedCustomCellGridConfig
    {
        public string EntityPathSuffix => "BANK_ACCOUNT_ANALYSIS";
        /// <summary>
        /// Any read of this property throws, so only EntityPathSuffix and GetColumns give usable
        /// values.
        /// </summary>
        public string PortletName => throw new NotSupportedException();

        public IReadOnlyCollection<CustomCell> GetColumns()
        {
            // A new array of seventeen cells is built on every call, so callers cannot change a
            // shared list. Each LocalizedName is a delegate, so the text is read from SR when it
            // is invoked rather than when the cell is created.
            var cells = new[]{
                new CustomCell{Code = "AuthorizationLimin", LocalizedName = () => SR.Report_Authorization},
                new CustomCell{Code = "DebitInterest", LocalizedName = () => SR.Report_DebitInterest},
                new CustomCell{Code = "CreditInterest", LocalizedName = () => SR.Report_CreditInterest},
                new CustomCell{Code = "HighestOverdraftFees", LocalizedName = () => SR.Report_HighestOverdraftFee},
                new CustomCell{Code = "HighestOverdraftAllowance", LocalizedName = () => SR.Report_HighestOverdraftAllowance},
                new CustomCell{Code = "ChargesOfNotUsedFee", LocalizedName = () => SR.Report_NotUsedFee},
                new CustomCell{Code = "AccountManagementFee", LocalizedName = () => SR.Report_AccountManagementFee},
                new CustomCell{Code = "CommissionsSum", LocalizedName = () => SR.Report_Commissions},

                new CustomCell{Code = "Reworking", LocalizedName = () => SR.Report_ReworkingAmount},
                new CustomCell{Code = "ReworkingAnticipation", LocalizedName = () => SR.Report_ReworkingAnticipationAmount},
                new CustomCell{Code = "Anticipation", LocalizedName = () => SR.Report_AnticipationAmount},
                new CustomCell{Code = "TotalBankAccountAnalysis", LocalizedName = () => SR.Report_TotalBankAccountAnalysis},
                new CustomCell{Code = "AverageOverdraftRate", LocalizedName = () => SR.Report_AverageOverdraftRate},
                new CustomCell{Code = "AverageCreditRate", LocalizedName = () => SR.Report_AverageCreditRate},
                new CustomCell{Code = "AverageOfBalances", LocalizedName = () => SR.Report_AverageBalance},
                new CustomCell{Code = "TotalDebitAmounts", LocalizedName = () => SR.Report_TotalDebitAmounts},
                new CustomCell{Code = "TotalCreditAmounts", LocalizedName = () => SR.Report_TotalCreditAmounts}
            };
            return cells;
        }
    }
}
