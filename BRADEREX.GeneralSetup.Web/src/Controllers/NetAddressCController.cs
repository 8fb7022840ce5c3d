/*
 * Gives a read-only grid controller for NetAddressC records keyed by long. It uses the shared
 * net-address index model and card configurator, with Company as their second type argument and
 * AllRights as the rights type. It adds no actions, so every request is handled by the base class.
 */
using System;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Components;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Registers the controller under HiddenCategory with EntityUsage.None.
    /// </summary>
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class NetAddressCController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.NetAddressC, long, BRADEREX.GeneralSetup.Web.Models.Components.NetAddressIndexModel<BRADEREX.GeneralSetup.BL.NetAddressC, BRADEREX.GeneralSetup.BL.Company, long>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.NetAddressVmConfigurator<BRADEREX.GeneralSetup.BL.NetAddressC, BRADEREX.GeneralSetup.BL.Company, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Forwards the lazy grid helper for NetAddressC and long keys to the base.
        /// </summary>
        public NetAddressCController(System.Lazy<IBaseGridControllerHelper<NetAddressC, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
