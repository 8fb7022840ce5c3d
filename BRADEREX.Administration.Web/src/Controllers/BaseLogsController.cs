/*
 * A dashboard portlet that shows base log entries as a grid. The controller passes its lazily
 * resolved filter helper, structure and filter repositories and data loader straight to the
 * generic portlet base, and adds its own ledger model and related links. The AutoMapper profile
 * turns each loaded BaseLogsDto into a BaseLogsPortletModel row. The grid configuration then draws
 * four columns from that row. The log-type column links to the list page of the row's own log kind
 * through HandlerController, and the status column is coloured by the status text.
 */
using AutoMapper;
using BRADEREX.Administration.Web.Models.BaseLogsPortlet;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Tech.BL.Logging;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// The task code "BASE_LOG" here is the same code that BaseLogsPortletGridCellsConfiguration
    /// passes to its base. With a read-only session state, ASP.NET takes no exclusive session lock,
    /// so this controller's requests can run alongside other requests from the same session but
    /// cannot write to the session.
    /// </summary>
    [DisplayEntityName("EntityName_BaseLogsPortlet", typeof(MiroLin.Tech.BL.SR))]
    [ControllerTaskCategory(typeof(MiroLin.Tech.BL.Modularity.PortletCategoryAdm), MiroLin.BL.EntityUsage.EntityUsage.Portelt, false, null, "BASE_LOG", 30)]
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class BaseLogsController : BasePortletController<BaseLog, long, BaseLogsDto, BaseLogsPortletModel, BaseLogsPortletFilter, BaseLogsPortletFilterModel, BaseLogsPortletStructure, BaseLogsPortletRights>
    {
        /// <summary>
        /// All four dependencies are Lazy, so each one is resolved only when the base controller
        /// first reads it. They are forwarded unchanged.
        /// </summary>
        public BaseLogsController(Lazy<ALRIMEX.Web.Main.Controllers.ReadOnlyController.IBaseFilterControllerHelper<BaseLog, long, BaseLogsPortletFilter, BaseLogsPortletFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<BaseLogsPortletStructure>> structureRepo, Lazy<IEntityProjectionSettingsRepository<BaseLogsPortletFilter>> filterRepo,
            Lazy<IBaseDataLoader<BaseLogsPortletFilter, BaseLogsDto, BaseLogsPortletStructure>> dataLoader)
            : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        /// <summary>
        /// Returns a new ledger model on every call rather than a shared one.
        /// </summary>
        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new BaseLogsPortletLedgerModel();
        }

        /// <summary>
        /// Five links: the structure and filter editors, found by controller type, and the list
        /// pages of the three log kinds, found by entity full name. The last three are the same
        /// targets that HandlerController picks per row.
        /// </summary>
        protected override IEnumerable<MiroLin.Web.Models.LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<MiroLin.Web.Models.LedgerRelatedLink> {
                new MiroLin.Web.Models.LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(),ControllerTools.GetListTaskLink(typeof(BaseLogsPortletStructureController))),
                new MiroLin.Web.Models.LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(),ControllerTools.GetListTaskLink(typeof(BaseLogsFilterController))),
                new MiroLin.Web.Models.LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(MiroLin.Tech.BL.Logging.Log)),ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Logging.Log).FullName)),
                new MiroLin.Web.Models.LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(MiroLin.Tech.BL.Logging.UserActivity.UserActivityLog)),ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Logging.UserActivity.UserActivityLog).FullName)),
                new MiroLin.Web.Models.LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJobLog)),ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJobLog).FullName)),
            };
        }
    }

    /// <summary>
    /// Flat row that the grid binds to. AutoMapper fills it from BaseLogsDto by matching property
    /// names.
    /// </summary>
    public class BaseLogsPortletModel
    {
        public string Information { get; set; }
        public string LogTypeLocalized { get; set; }
        public LogType LogType { get; set; }
        public string Status { get; set; }
        public DateTime EventDateTime { get; set; }
        /// <summary>
        /// Computed on every read from LogType, so it needs no stored value. The LogType column's
        /// link template "[[data.HandlerController]]" reads it, so each row's type cell opens the
        /// list page for that row's kind of log.
        /// </summary>
        public string HandlerController
        {
            get
            {
                switch (LogType)
                {
                    case LogType.Application:
                        return ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Logging.Log).FullName);
                    case LogType.UserActivity:
                        return ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Logging.UserActivity.UserActivityLog).FullName);
                    case LogType.BatchTask:
                        return ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.BatchTasks.HeavyJobLog).FullName);
                    // Any LogType other than the three listed gives no link target.
                    default:
                        return null;
                }
            }
        }
    }
    /// <summary>
    /// Lists, for each model property, the DTO properties it is built from. All five entries map
    /// one-to-one by name. HandlerController has no entry of its own, but it is derived from
    /// LogType, which is listed.
    /// </summary>
    public class BaseLogsPortletGridBuilder : BaseCustomCellIndexModel<BaseLogsPortletModel, BaseLogsDto>
    {
        protected override Dictionary<System.Linq.Expressions.Expression<Func<BaseLogsPortletModel, object>>, System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]> InitDependencyMap()
        {
            return new Dictionary<System.Linq.Expressions.Expression<Func<BaseLogsPortletModel, object>>, System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]>
            {
                { t => t.EventDateTime, new System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]{ t => t.EventDateTime } },
                { t => t.LogTypeLocalized,  new System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]{ t => t.LogTypeLocalized } },
                { t => t.LogType,  new System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]{ t => t.LogType } },
                { t => t.Status, new System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]{ t => t.Status } },
                { t => t.Information, new System.Linq.Expressions.Expression<Func<BaseLogsDto, object>>[]{ t => t.Information } },
            };
        }
    }

    public class BaseLogsPortletGridCellsConfiguration : BasePredefinedCustomCellGridConfig<BaseLogsPortletModel, BaseLogsDto>
    {
        /// <summary>
        /// "BASE_LOG" matches the controller's task code, and "BaseLogsPortlet" is passed alongside
        /// the builder that supplies the dependency map.
        /// </summary>
        public BaseLogsPortletGridCellsConfiguration() : base("BASE_LOG", new BaseLogsPortletGridBuilder(), "BaseLogsPortlet")
        {
        }

        protected override void FillColumns()
        {
            // The Status column holds text, not the LogStatus enum, so the keys are the
            // lower-cased localized captions of the enum values. For example, the caption of
            // LogStatus.None maps to "success". A status string that is none of these four
            // captions has no entry in the scheme.
            var colorScheme = new Dictionary<string, string>
            {
                {LocalizationHelper.GetEnumElementCaption(LogStatus.None).ToLowerInvariant(), "success"},
                {LocalizationHelper.GetEnumElementCaption(LogStatus.Info).ToLowerInvariant(), "info"},
                {LocalizationHelper.GetEnumElementCaption(LogStatus.Error).ToLowerInvariant(), "error"},
                {LocalizationHelper.GetEnumElementCaption(LogStatus.Debug).ToLowerInvariant(), "debug"},
            };

            AddColumn("Event_DateTime", () => SR.EventDateTime, GridBuilder.InfoColumn(t => t.EventDateTime).Done());
            // The cell shows LogTypeLocalized, and its link is the row's HandlerController filled
            // into the template.
            AddColumn("LogType", () => SR.LogType, GridBuilder.LinkColumn(t => t.LogTypeLocalized, () => "[[data.HandlerController]]"));
            AddColumn("LogStatus", () => SR.LogStatus, GridBuilder.InfoColumn(t => t.Status).SetColorScheme(colorScheme).Done());
            AddColumn("Info", () => SR.Information, GridBuilder.InfoColumn(t => t.Information).Done());
        }
    }

    /// <summary>
    /// Adds nothing to the base helper. It only hands over the session helper and the MVC session
    /// storage.
    /// </summary>
    public class BaseLogsPortletControllerHelper : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseFilterControllerHelper<BaseLog, long, BaseLogsPortletFilter, BaseLogsPortletFilterModel>
    {
        public BaseLogsPortletControllerHelper(Lazy<MiroLin.BL.ISessionHelper> sessionHelper, Lazy<MiroLin.BL.WindsorTools.IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage)
        {
        }
    }

    public class BaseLogsPortletMapper : Profile
    {
        public BaseLogsPortletMapper()
        {
            CreateMap<MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.BaseLogsDto, BaseLogsPortletModel>();
            CreateMap<BaseLogsPortletModel, MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.BaseLogsDto>();
            // Maps the filter model onto itself, copying only members whose source value is not
            // null. Example: a source with A = null and B = 5, applied to a destination with A = 1
            // and B = 2, gives A = 1 and B = 5. A partial filter therefore keeps the values
            // already set in the destination.
            CreateMap<BaseLogsPortletFilterModel, BaseLogsPortletFilterModel>()
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));
        }

    }

}
