/*
 * Exposes EntityFilterParameters through the generic read-only controller, placed in the hidden
 * task category with all-rights access. No actions of its own are added; the injected lazy grid
 * helper is passed straight to the base.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.EntityProjectionSettings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Modularity;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class EntityFilterParametersController :
        BaseReadOnlyWithExtentionsController<EntityFilterParameters, long, EntityFilterParametersIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<EntityFilterParameters, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        public EntityFilterParametersController(Lazy<IBaseGridControllerHelper<EntityFilterParameters, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}
