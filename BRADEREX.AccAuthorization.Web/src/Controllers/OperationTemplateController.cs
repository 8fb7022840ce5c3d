/*
 * Serves OperationTemplate records, keyed by int, through the shared read-only controller base.
 * The index model and card configurator are generic over OperationTemplate and
 * BatchCreationTemplate, so this controller only fixes those two type arguments and names
 * AllRights as the rights type.
 */
using System;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.Setup;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// Hidden task category, like the other read-only setup controllers.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class OperationTemplateController : BaseReadOnlyWithExtentionsController<
        OperationTemplate,
        int,
        OperationTemplateIndexModel<OperationTemplate, BatchCreationTemplate>,
        ConfiguredCardModel<OperationTemplateViewModelConfigurator<OperationTemplate, BatchCreationTemplate>>,
        AllRights>
    {
        /// <summary>
        /// Forwards the lazy grid helper to the base unchanged and takes no other dependencies.
        /// </summary>
        public OperationTemplateController(Lazy<IBaseGridControllerHelper<OperationTemplate, int>> gridControllerHelper) 
            : base(gridControllerHelper)
        {
        }
    }
}
