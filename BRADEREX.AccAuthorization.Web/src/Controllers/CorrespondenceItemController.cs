/*
 * Exposes CorrespondenceItem records, keyed by int, through the shared read-only controller base.
 * The base is given the index model for the grid, a card model laid out by
 * CorrespondenceItemVMConfigurator, and AllRights as the rights type.
 */
using System;
using BRADEREX.AccAuthorization.BL.Correspondence;
using BRADEREX.AccAuthorization.Web.Models.Correspondence;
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
    public class CorrespondenceItemController : BaseReadOnlyWithExtentionsController<
        CorrespondenceItem,
        int,
        CorrespondenceItemIndexModel,
        ConfiguredCardModel<CorrespondenceItemVMConfigurator>,
        AllRights>
    {
        /// <summary>
        /// Only forwards the helper to the base, and Lazy defers creating it until its Value is
        /// first read.
        /// </summary>
        public CorrespondenceItemController(Lazy<IBaseGridControllerHelper<CorrespondenceItem, int>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}
