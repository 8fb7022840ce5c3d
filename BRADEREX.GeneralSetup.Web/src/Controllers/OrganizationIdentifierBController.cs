/*
 * Gives a read-only grid controller for OrganizationIdentifierB records keyed by int. It builds on
 * the generic organization-identifier index model and card configurator, with Bank as their second
 * type argument and AllRights as the rights type. With no members of its own, it relies wholly on
 * the base class for listing and viewing.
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
    /// Registers the controller in HiddenCategory with EntityUsage.None.
    /// </summary>
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class OrganizationIdentifierBController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationIdentifierB, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierIndexModel<BRADEREX.GeneralSetup.BL.OrganizationIdentifierB, BRADEREX.GeneralSetup.BL.Bank, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationIdentifierB, BRADEREX.GeneralSetup.BL.Bank, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Passes the lazy grid helper for OrganizationIdentifierB and int keys on to the base.
        /// </summary>
        public OrganizationIdentifierBController(System.Lazy<IBaseGridControllerHelper<OrganizationIdentifierB, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
