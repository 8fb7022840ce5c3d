/*
 * Edit controller for the reconciliation summary portlet structure, listed under the setup
 * analysis task category for RecSummaryReport. Its one override loads the structure for editing,
 * forces its columns and entity-specific parameters to load, then hands both the wrapper and the
 * entity to the session helper's Evict.
 */
using System;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using SR = BRADEREX.Reconciliation.BL.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.SimpleGridWidgets
{
    [DisplayEntityName("RecSummaryPortletStructure", typeof(SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.AllPossible, false, null, "RecSummaryReport", 41)]
    public class RecSummaryPortletStructureController
        : BaseEditController<RecSummaryPortletStructure, RecSummaryPortletStructure, long, BaseEntityUnboundStructureIndexModel<BnkStatement,RecSummaryPortletStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<RecSummaryPortletStructure>>, RecSummaryPortletRights>
    {
        #region Constructors

        public RecSummaryPortletStructureController(Lazy<IBaseEditControllerHelper<RecSummaryPortletStructure, RecSummaryPortletStructure, long>> filterControllerHelper) : base(filterControllerHelper)
        {
        }

        #endregion

        protected override object GetEntityForEdit(long id)
        {
            // The cast expects the base to return EntityWithExtenders; any other type throws
            // InvalidCastException here.
            var data = (EntityWithExtenders<RecSummaryPortletStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(data.Entity.Columns);
            NHibernateUtil.Initialize(data.Entity.EntitySpecificParameters);
            var ses = IocContainer.Get<ISessionHelper>();
            // Both the wrapper and its entity are evicted, detaching the structure from the
            // session the edit request uses.
            ses.Evict(data);
            ses.Evict(data.Entity);
            return data;
        }
    }
}
