/*
 * Declares the types of the logs portlet: the unstored BaseLog entry it lists, its saved filter
 * and that filter's NHibernate map, its column layout with its maps, its rights node, and the
 * BaseLogsDto row that the data loader fills. The filter and the layout both pass SUFFIX and
 * BaseLog as master type to their bases, which ties them to the same portlet. The filter's base
 * takes its private-profile rights from BaseLogsPortletRights.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards.BaseLogsPortlet
{
    /// <summary>An entry of any of the logs (application, user activity, batch tasks) as the logs portlet lists them; not stored.</summary>
    [NonMapped]
    [ClassId("02F191C1-D55C-4D86-967E-FAE9742E2E45")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_BaseLog), typeof(SR))]
    public class BaseLog : Entity<long>
    {
        public virtual DateTime EventDateTime { get; set; }
        public virtual LogType LogType { get; set; }
        public virtual LogStatus Status { get; set; }
        public virtual string Information { get; set; }
    }

    /// <summary>Saved filter of the logs portlet: log type, status, and the event between two sliding dates.</summary>
    [ClassId("7EA4B8FE-47FF-4E7A-B54D-98F28A2219F8")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_BaseLogsPortletFilter), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 30)]
    public class BaseLogsPortletFilter : BasePortletFilter<BaseLogsPortletRights>
    {
        /// <summary>
        /// Both the filter and layout constructors pass it as the entity path suffix.
        /// </summary>
        public const string SUFFIX = "BASE_LOG";

        public BaseLogsPortletFilter() : base(SUFFIX, typeof(BaseLog)) { }

        /// <summary>
        /// Selects which logs are read: All reads the application, user activity and batch task
        /// logs.
        /// </summary>
        public virtual LogType LogType { get; set; }
        public virtual LogStatus LogStatus { get; set; }
        /// <summary>
        /// Kept as text. The data loader converts FromDate and ToDate to nullable DateTime values,
        /// and a null value leaves that side unbounded.
        /// </summary>
        public virtual string FromDate { get; set; }
        public virtual string ToDate { get; set; }
    }

    public class BaseLogsPortletFilterNhibMap : BaseEntityFilterParametersNHibMap<BaseLogsPortletFilter>
    {
        public BaseLogsPortletFilterNhibMap() : base("BL_PT_FLTR") { }
    }

    /// <summary>Column layout of the logs portlet.</summary>
    [ClassId("E1A76750-8190-4613-8A96-C8A73C565515")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_BaseLogPortletStructure), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 31)]
    public class BaseLogsPortletStructure : EntityUnboundStructure<BaseLogsPortletRights>
    {
        public BaseLogsPortletStructure() : base(BaseLogsPortletFilter.SUFFIX, typeof(BaseLog)) { }
    }

    /// <summary>
    /// Empty: all mapping comes from the generic base.
    /// </summary>
    public class BaseLogsPortletStructureNhibMap : EntityUnboundStructureNhibMap<BaseLogsPortletStructure>
    {
    }

    /// <summary>
    /// Empty: all mapping comes from the generic base.
    /// </summary>
    public class BaseLogsPortletStructureMap : EntityUnboundStructureBaseMap<BaseLogsPortletStructure>
    {
    }

    [ClassId("EB950022-9BC2-4A6D-90A7-2670DC0174C6")]
    public class BaseLogsPortletRights : BasePortletRights<BaseLogsPortletFilter>
    {
        public override string NodeName => SR.EntityName_BaseLogsPortlet;
    }

    /// <summary>One row of the logs portlet.</summary>
    public class BaseLogsDto
    {
        /// <summary>
        /// The data loader sorts the merged rows of all logs by this value.
        /// </summary>
        public DateTime EventDateTime { get; set; }
        public LogType LogType { get; set; }
        /// <summary>
        /// The display caption of LogType, while LogType itself stays available to code.
        /// </summary>
        public string LogTypeLocalized { get; set; }
        /// <summary>
        /// Holds the already localized caption of the entry's status, not the enum.
        /// </summary>
        public string Status { get; set; }
        public string Information { get; set; }
    }
}
