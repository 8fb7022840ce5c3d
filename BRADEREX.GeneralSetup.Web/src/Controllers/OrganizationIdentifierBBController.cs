/*
 * Gives a read-only grid controller for OrganizationIdentifierBB records keyed by int. It builds
 * on the generic organization-identifier index model and card configurator, with BankBranch as
 * their second type argument and AllRights as the rights type. It declares no actions of its own,
 * so the base class provides all of its behavior.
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
    public class OrganizationIdentifierBBController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationIdentifierBB, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierIndexModel<BRADEREX.GeneralSetup.BL.OrganizationIdentifierBB, BRADEREX.GeneralSetup.BL.BankBranch, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationIdentifierVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationIdentifierBB, BRADEREX.GeneralSetup.BL.BankBranch, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Only forwards the lazy grid helper for OrganizationIdentifierBB and int keys to the
        /// base.
        /// </summary>
        public OrganizationIdentifierBBController(System.Lazy<IBaseGridControllerHelper<OrganizationIdentifierBB, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
