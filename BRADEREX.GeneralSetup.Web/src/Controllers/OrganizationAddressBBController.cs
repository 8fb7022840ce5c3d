/*
 * Gives a read-only grid controller for OrganizationAddressBB records keyed by int. It reuses the
 * generic organization-address index model and card configurator, with BankBranch as their second
 * type argument and AllRights as the rights type. No members are added, so the behavior is
 * entirely that of the base class.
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
    public class OrganizationAddressBBController : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<BRADEREX.GeneralSetup.BL.OrganizationAddressBB, int, BRADEREX.GeneralSetup.Web.Models.Components.OrganizationAddressIndexModel<BRADEREX.GeneralSetup.BL.OrganizationAddressBB, BRADEREX.GeneralSetup.BL.BankBranch, int>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Components.OrganizationAddressVmConfigurator<BRADEREX.GeneralSetup.BL.OrganizationAddressBB, BRADEREX.GeneralSetup.BL.BankBranch, int>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Hands the lazy grid helper for OrganizationAddressBB and int keys to the base, doing
        /// nothing else.
        /// </summary>
        public OrganizationAddressBBController(System.Lazy<IBaseGridControllerHelper<OrganizationAddressBB, int>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
