/*
 * Shows entity warnings as read-only records keyed by long; all grid and card behavior comes from
 * the generic read-only base, parameterized with the view model, index model, card configurator
 * and rights type, and the controller is placed in the hidden task category.
 */
using System;
using BRADEREX.Administration.Web.Models.Warnings;
using MiroLin.BL;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Administration.Web.ViewModels.Warnings;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class EntityWarningsController : BaseReadOnlyWithExtentionsController<EntityWarningsVM, long,
        EntityWarningsIndexModel, ConfiguredCardModel<EntityWarningsViewModelConfigurator>, EntityWarningRights>
    {
        public EntityWarningsController(Lazy<IBaseGridControllerHelper<EntityWarningsVM, long>> gridControllerHelper) : base(gridControllerHelper) { }
    }
}
