/*
 * Serves ImportRejectReason records, keyed by long, as a read-only controller in the hidden task
 * category, tagged for import/export usage; listing and card behaviour come entirely from the
 * generic base.
 */
using System;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Administration.Web.Models.ExportImport;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.ImportExport)]
    public class ImportRejectReasonController :
        BaseReadOnlyWithExtentionsController<ImportRejectReason, long, ImportRejectReasonIndexModel, ConfiguredCardModel<ViewModelConfigurator<ImportRejectReason, long>>, AllRights>
    {
        /// <summary>
        /// The grid helper is handed to the base as a Lazy, so this constructor does not resolve it
        /// itself.
        /// </summary>
        public ImportRejectReasonController(Lazy<IBaseGridControllerHelper<ImportRejectReason, long>> gridControllerHelper)
            :base(gridControllerHelper)
        {}
    }
}
