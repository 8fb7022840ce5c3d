/*
 * Serves GlAccount2Rec records keyed by long through a generic base controller with the GL account
 * card configurator and AccountRights, and replaces the entity view parameters with
 * GlAccount2Rec-specific types.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Gl;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    public class GlAccount2RecController : BaseReadOnlyWithExtentionsController<GlAccount2Rec, long, GlAccount2RecIndexModel, ConfiguredCardModel<GlAccountViewModelConfigurator>, AccountRights>
    {
        public GlAccount2RecController(Lazy<IBaseGridControllerHelper<GlAccount2Rec, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override Type EntityViewParametersType => typeof(GlAccount2RecViewParametersVmConfigurator);
        /// <summary>
        /// Copies the incoming parameters into a new GlAccount2RecEntityViewParametersVM through
        /// Initialize and returns that object in place of the one passed in.
        /// </summary>
        protected override EntityViewParameters GetEntityViewParameters(EntityViewParameters pars)
        {
            var par = new GlAccount2RecEntityViewParametersVM();
            par.Initialize(pars);
            return par;
        }
    }
}
