/*
 * Edits balance sheet notes structures through the generic edit controller and lists them under
 * the setup analysis task category. Loading for edit is customised: the base result is cast to an
 * entity-with-extenders wrapper, the structure's columns and entity-specific parameters are forced
 * to load, and both wrapper and structure are then evicted through the session helper before being
 * returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace RALRENEX.Web.Controllers
{
    #region Using

    #endregion

    /// <summary>
    /// The task category attribute places this controller under SetupAnalysisCategoryDI with
    /// EntityUsage.AllPossible and the BalanceSheetNotesPortler key.
    /// </summary>
    [DisplayEntityName(nameof(BalanceSheetNotesStructure), typeof(RALRENEX.BL.SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, null, "BalanceSheetNotesPortler", 31)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BalanceSheetNotesStructureController : 
        BaseEditController<BalanceSheetNotesStructure, BalanceSheetNotesStructure, long,
            BaseEntityUnboundStructureIndexModel<PaymentScheduleBase, BalanceSheetNotesStructure>,
            ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<BalanceSheetNotesStructure>>,
            BalanceSheetNotesRights>
    {
        public BalanceSheetNotesStructureController(
            Lazy<IBaseEditControllerHelper<BalanceSheetNotesStructure, BalanceSheetNotesStructure, 
                long>> filterControllerHelper) : base(filterControllerHelper)
        {
        }

        /// <summary>
        /// The returned object is the same wrapper the base produced, only with its collections
        /// loaded and evicted.
        /// </summary>
        protected override object GetEntityForEdit(long id)
        {
            // The cast requires the base loader to return an EntityWithExtenders wrapper; any
            // other type throws InvalidCastException here.
            EntityWithExtenders<BalanceSheetNotesStructure, long> extender = 
                (EntityWithExtenders<BalanceSheetNotesStructure, long>) base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(extender.Entity.Columns);
            NHibernateUtil.Initialize(extender.Entity.EntitySpecificParameters);
            // The session helper is resolved from the container at call time rather than injected.
            ISessionHelper sesHelper = IocContainer.Get<ISessionHelper>();
            // The wrapper and its entity are evicted separately, so neither stays in the session.
            sesHelper.Evict(extender);
            sesHelper.Evict(extender.Entity);
            return extender;
        }

        /// <summary>
        /// Creation defers to the base unchanged; nothing is initialised or evicted as in the edit
        /// path.
        /// </summary>
        protected override object GetEntityForCreate()
        {
            return base.GetEntityForCreate();
        }
    }
}
