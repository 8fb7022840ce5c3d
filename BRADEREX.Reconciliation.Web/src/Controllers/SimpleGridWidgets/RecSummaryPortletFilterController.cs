/*
 * Edit controller for the reconciliation summary portlet's filter, with no code of its own; all of
 * its behavior comes from BaseEditController.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using SR = BRADEREX.Reconciliation.BL.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.SimpleGridWidgets
{
    /// <summary>
    /// The same type serves as entity and edit model, keyed by long, shown through a configured
    /// card model and checked against RecSummaryPortletRights; its display name uses the
    /// RecSummaryPortletFilter key of the reconciliation SR resources.
    /// </summary>
    [DisplayEntityName("RecSummaryPortletFilter", typeof(SR))]
    public class RecSummaryPortletFilterController : BaseEditController<RecSummaryPortletFilter, RecSummaryPortletFilter, long, RecSummaryPortletFilterIndexModel, ConfiguredCardModel<RecSummaryPortletFilterVmConfiguration>, RecSummaryPortletRights>
    {
        #region Constructors


        public RecSummaryPortletFilterController(Lazy<IBaseEditControllerHelper<RecSummaryPortletFilter, RecSummaryPortletFilter, long>> controllerHelper) : base(controllerHelper)
        {
        }

        #endregion
    }
}
