/*
 * Gives a read-only grid controller for OrganizationIdentifierC records keyed by int. It builds on
 * the generic organization-identifier index model and card configurator, with Company as their
 * second type argument and AllRights as the rights type. It adds no actions, so every request it
 * serves is handled by the base class.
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
    public class OrganizationIdentifierCController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationIdentifierC, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierIndexModel<BRADEREX.GeneralSetup.BL.OrganizationIdentifierC, BRADEREX.GeneralSetup.BL.Company, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationIdentifierC, BRADEREX.GeneralSetup.BL.Company, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Hands the lazy grid helper for OrganizationIdentifierC and int keys to the base and does
        /// nothing else.
        /// </summary>
        public OrganizationIdentifierCController(System.Lazy<IBaseGridControllerHelper<OrganizationIdentifierC, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
