/*
 * Gives a read-only grid controller for OrganizationIdentifierCP records keyed by int. It builds
 * on the generic organization-identifier index model and card configurator, with CounterParty as
 * their second type argument and AllRights as the rights type. It declares no members beyond its
 * constructor, so all listing and viewing comes from the base class.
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
    /// Puts the controller in HiddenCategory with EntityUsage.None.
    /// </summary>
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class OrganizationIdentifierCPController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationIdentifierCP, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierIndexModel<BRADEREX.GeneralSetup.BL.OrganizationIdentifierCP, BRADEREX.GeneralSetup.BL.CounterParty, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationIdentifierCP, BRADEREX.GeneralSetup.BL.CounterParty, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Forwards the lazy grid helper for OrganizationIdentifierCP and int keys to the base.
        /// </summary>
        public OrganizationIdentifierCPController(System.Lazy<IBaseGridControllerHelper<OrganizationIdentifierCP, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
