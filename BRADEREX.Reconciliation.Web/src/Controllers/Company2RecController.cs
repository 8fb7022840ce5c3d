/*
 * Declares the grid controller for Company2Rec setup records. It adds nothing beyond what
 * BaseGridController provides through its helper.
 */
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.Setup;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// A hidden register grid with AllRights, keyed by int rather than long.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class Company2RecController : BaseGridController<Company2Rec, int, Company2RecIndexModel, AllRights>
    {
        /// <summary>
        /// The helper's int key must match the controller's int key type argument, or the base
        /// constructor call will not compile.
        /// </summary>
        public Company2RecController(Lazy<IBaseGridControllerHelper<Company2Rec, int>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
