/*
 * Gives a read-only grid controller for OrganizationAddressC records keyed by int. It reuses the
 * generic organization-address index model and card configurator, with Company as their second
 * type argument and AllRights as the rights type. Since it adds no members, the base class
 * supplies everything it does.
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
    /// Files the controller under HiddenCategory with EntityUsage.None.
    /// </summary>
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class OrganizationAddressCController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationAddressC, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationAddressIndexModel<BRADEREX.GeneralSetup.BL.OrganizationAddressC, BRADEREX.GeneralSetup.BL.Company, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationAddressVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationAddressC, BRADEREX.GeneralSetup.BL.Company, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Passes the lazy grid helper for OrganizationAddressC and int keys straight to the base.
        /// </summary>
        public OrganizationAddressCController(System.Lazy<IBaseGridControllerHelper<OrganizationAddressC, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
