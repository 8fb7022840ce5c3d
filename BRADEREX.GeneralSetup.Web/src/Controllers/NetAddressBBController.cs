/*
 * Gives a read-only grid controller for NetAddressBB records keyed by long. It uses the shared
 * net-address index model and card configurator, with BankBranch as their second type argument and
 * AllRights as the rights type. It declares no actions, so all of its behavior comes from the base
 * class.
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
    /// Places the controller in HiddenCategory with EntityUsage.None.
    /// </summary>
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class NetAddressBBController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.NetAddressBB, long, BRADEREX.GeneralSetup.Web.Models.Components.NetAddressIndexModel<BRADEREX.GeneralSetup.BL.NetAddressBB, BRADEREX.GeneralSetup.BL.BankBranch, long>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.NetAddressVmConfigurator<BRADEREX.GeneralSetup.BL.NetAddressBB, BRADEREX.GeneralSetup.BL.BankBranch, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Only passes the lazy grid helper for NetAddressBB and long keys on to the base.
        /// </summary>
        public NetAddressBBController(System.Lazy<IBaseGridControllerHelper<NetAddressBB, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
