/*
 * Provides edit actions for balance sheet notes filters entirely through the generic edit
 * controller, with the filter entity serving as both the stored entity and the view model, keyed
 * by long.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace RALRENEX.Web.Controllers
{
    #region Using

    #endregion

    /// <summary>
    /// The display name comes from the SR resources under the filter entity's name, and access
    /// checks use BalanceSheetNotesRights.
    /// </summary>
    [DisplayEntityName(nameof(BalanceSheetNotesFilter), typeof(SR))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BalanceSheetNotesFilterController : BaseEditController<BalanceSheetNotesFilter, BalanceSheetNotesFilter, long,
        BalanceSheetNotesFilterIndexModel, ConfiguredCardModel<BalanceSheetNotesVmConfigurator>, 
        BalanceSheetNotesRights>
    {
        /// <summary>
        /// The helper is handed to the base class unchanged; being Lazy, it is only built on first
        /// use.
        /// </summary>
        public BalanceSheetNotesFilterController(Lazy<IBaseEditControllerHelper<BalanceSheetNotesFilter, BalanceSheetNotesFilter, long>> controllerHelper) 
            : base(controllerHelper)
        {
        }
    }
}
