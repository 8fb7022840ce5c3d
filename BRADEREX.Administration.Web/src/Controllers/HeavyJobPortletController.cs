/*
 * A dashboard portlet that lists heavy jobs in a grid. The controller forwards its lazily resolved
 * dependencies to the generic portlet base and registers the "heavyJobGrid" script on top of the
 * base scripts. It also builds the default eight-column structure and supplies its ledger model
 * and structure and filter links. HeavyJobPortletModel is the row shape, and its job name and job
 * entity are worked out from HandlerName on every read.
 */
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(PortletCategoryAdm), MiroLin.BL.EntityUsage.EntityUsage.Portelt, false, null, "Batch_Task", 20)]
    [DisplayEntityName("EntityName_HeavyJobPortlet", typeof(MiroLin.Tech.BL.SR))]
    public class HeavyJobPortletController : BasePortletController<HeavyJob, long, HeavyJobDto, HeavyJobPortletModel, HeavyJobPortletFilter, HeavyJobPortletFilterModel, HeavyJobPortletStructure, HeavyJobPortletRights>
    {
        public HeavyJobPortletController(Lazy<IBaseFilterControllerHelper<HeavyJob, long, HeavyJobPortletFilter, HeavyJobPortletFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<HeavyJobPortletStructure>> structureRepo, Lazy<IEntityProjectionSettingsRepository<HeavyJobPortletFilter>> filterRepo,
            Lazy<IBaseDataLoader<HeavyJobPortletFilter, HeavyJobDto, HeavyJobPortletStructure>> dataLoader) : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        protected override void InitializeScriptForIndex()
        {
            base.InitializeScriptForIndex();
            // Runs after the base call, so the grid script is added on top of whatever the base
            // registered rather than replacing it.
            JavascriptHelper.AddGridScript(ViewData, "heavyJobGrid");
        }

        /// <summary>
        /// Default column set, used when no saved structure applies. position starts at 0, and each
        /// "position += 1" yields the new value, so the columns get positions 0 to 7, from JobName
        /// at 0 to IsPredefined at 7. nameof keeps the field names in step with the model.
        /// Properties not listed here, such as Id, HandlerName, Data and the user fields, are not
        /// in the default set.
        /// </summary>
        protected override HeavyJobPortletStructure GetBaseStructure()
        {
            var position = 0;
            var result = new HeavyJobPortletStructure();
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position, nameof(HeavyJobPortletModel.JobName)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.State)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.CreateDateTime)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.CronSchedule)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.LastRunDateTime)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.LastRunDuration)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.LastRunState)));
            result.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(position += 1, nameof(HeavyJobPortletModel.IsPredefined)));
            return result;
        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new HeavyJobPortletLedgerModel();
        }

        /// <summary>
        /// Unlike the base logs portlet, there are only the structure and filter links, with no
        /// links to log lists.
        /// </summary>
        protected override IEnumerable<MiroLin.Web.Models.LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<MiroLin.Web.Models.LedgerRelatedLink> {
                new MiroLin.Web.Models.LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(),ControllerTools.GetListTaskLink(typeof(HeavyJobStructureController))),
                new MiroLin.Web.Models.LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(),ControllerTools.GetListTaskLink(typeof(HeavyJobFilterController))),
            };
        }
    }

    /// <summary>
    /// Row model for the grid. Apart from JobName and JobEntity, every property is a plain settable
    /// value.
    /// </summary>
    public class HeavyJobPortletModel
    {
        public long Id { get; set; }
        public string State { get; set; }
        public string HandlerName { get; set; }
        public string Data { get; set; }
        public string DataBag { get; set; }
        public string Result { get; set; }
        public string CronSchedule { get; set; }
        public DateTime CreateDateTime { get; set; }
        public long RunCount { get; set; }
        /// <summary>
        /// Nullable, unlike CreateDateTime, so the grid must handle a row with no last-run time.
        /// </summary>
        public DateTime? LastRunDateTime { get; set; }
        public string LastRunDuration { get; set; }
        public string LastRunState { get; set; }
        public bool IsPredefined { get; set; }
        public int UserId { get; set; }
        public string UserCode { get; set; }
        public string UserDescription { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        /// <summary>
        /// Read-only and recomputed from HandlerName on each access through JobHandlerHelper. It is
        /// still column 0 of the default structure.
        /// </summary>
        public string JobName
        {
            get { return JobHandlerHelper.GetLocalizedName(HandlerName); }
        }
        /// <summary>
        /// Derived from HandlerName in the same way, but it is not part of the default structure.
        /// </summary>
        public string JobEntity
        {
            get { return JobHandlerHelper.GetJobEntityName(HandlerName); }
        }
    }
}
