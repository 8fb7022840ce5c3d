using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards
{
    public partial class Portlet
    {
        /// <summary>Named groups of the links of a list portlet.</summary>
        public virtual ISet<PortletGroup> Groups { get; set; } = new HashSet<PortletGroup>();

        /// <summary>Whether the links are shown in the default grouping (by task category) rather than in Groups.</summary>
        public virtual bool IsDefaultGrouping { get; set; }

        public virtual bool IsMimimised { get; set; }

        /// <summary>The portlet's settings (filter, view, widget options...), each value base64 of its UTF-8 text.</summary>
        public virtual ISet<ParameterP> Params { get; set; } = new HashSet<ParameterP>();
    }

    /// <summary>A setting of a portlet.</summary>
    [ClassId("6B1E0C5A-3F2D-4A8E-9D47-2C5B8E1F7A30")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ParameterP : CmpPsevdoOwned<long, Portlet>, IParameter
    {
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
    }

    public partial class LinkOfListP
    {
        /// <summary>The kind of task a link opens, the third '#' part of ReferenceTaskId (none for a plain list).</summary>
        public enum LinkType
        {
            Task,
            Create,
            CardLink,
            TaskLink,
            ActionLink,
            ReportLink
        }

        /// <summary>The user renamed the link: Name is shown instead of the task's caption.</summary>
        public virtual bool IsModified { get; set; }
    }

    /// <summary>A named group of links of a list portlet.</summary>
    [ClassId("CCBBF58C-A86F-4973-AD9A-1D277B76B018")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class PortletGroup : CmpPsevdoOwned<long, Portlet>, IPortletGroup
    {
        public virtual string Name { get; set; }
        public virtual int PositionInList { get; set; }
        public virtual ISet<LinkOfListP> Links { get; set; } = new HashSet<LinkOfListP>();
    }

    /// <summary>The parameters of a link (LinkOfListHlp names) and the parts of its ReferenceTaskId ("area/controller[/action]#entity[#type#suffix]").</summary>
    public static class LinkOfListExtensions
    {
        public static string GetParam(this ILinkOfList link, string name) =>
            link?.Params?.FirstOrDefault(p => p.Name == name)?.Value;

        public static string GetModule(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_MODULE_NAME);
        public static string GetMenuId(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_MENU_ID);
        public static string GetFilterId(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_FILTER_ID);
        public static string GetFilterName(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_FILTER_NAME);
        public static string GetLayoutId(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_LAYOUT_ID);
        public static string GetLayoutName(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_LAYOUT_NAME);
        public static string GetCardId(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_ENTITY_ID);
        public static string GetReportUrl(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_REPORT_URL);
        public static string GetActionName(this ILinkOfList link) => link.GetParam(LinkOfListHlp.PARAM_ACTION_NAME);

        /// <summary>The type named in ReferenceTaskId; a link naming none is a Task link (TaskLink with useSecondTaskLinkType).</summary>
        public static LinkOfListP.LinkType GetLinkType(this ILinkOfList link, bool useSecondTaskLinkType = false)
        {
            var parts = link?.ReferenceTaskId?.Split('#');
            if (parts != null && parts.Length > 2 && Enum.TryParse(parts[2], true, out LinkOfListP.LinkType type) && Enum.IsDefined(typeof(LinkOfListP.LinkType), type))
                return type;
            return useSecondTaskLinkType ? LinkOfListP.LinkType.TaskLink : LinkOfListP.LinkType.Task;
        }

        /// <summary>"area", "controller" and, when given, "action" of the task the link opens.</summary>
        public static IDictionary<string, string> GetUrlDictionary(this ILinkOfList link)
        {
            var url = (link?.ReferenceTaskId ?? string.Empty).Split('#')[0].Split('/');
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var i = url.Length > 1 ? 1 : 0;
            result["area"] = i == 1 ? url[0] : string.Empty;
            result["controller"] = url[i];
            if (url.Length > i + 1)
                result["action"] = url[i + 1];
            return result;
        }
    }
}
