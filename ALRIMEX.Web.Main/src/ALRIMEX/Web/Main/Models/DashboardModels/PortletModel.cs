/*
 * Holds the view models for dashboard portlets and their link lists, and resolves the captions
 * those links show. PortletModel carries one portlet's settings and computes its display name from
 * the area caption, its stored name or the controller registered for its task. ListOfLinksModel is
 * built either from a stored portlet of the current user or from posted LinkModel items. Both
 * paths end in SetDefaultLinksIfNeeded, which points filter and layout parameters at the default
 * views when system settings hide predefined ones. The static helpers resolve a link's caption,
 * entity type, task category and grid configuration from its task reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;

namespace ALRIMEX.Web.Main.Models.DashboardModels
{
    public class PortletModel
    {
        private List<LinkModel> _links;
        private List<GroupsModel> _groups;

        public string Id { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public string TaskId { get; set; }

        public PortletType Type { get; set; }

        public List<ParamModel> Params { get; set; }

        public List<LinkModel> Links
        {
            // Lazily creates the list, so reading Links never yields null, even after it was
            // assigned null.
            get => _links ?? (_links = new List<LinkModel>());
            set => _links = value;
        }
        public List<GroupsModel> Groups
        {
            // Same lazy creation as Links: assigning null only resets Groups to a fresh empty list
            // on the next read.
            get => _groups ?? (_groups = new List<GroupsModel>());
            set => _groups = value;
        }

        /// <summary>
        /// Отправлять ли id в задание
        /// </summary>
        public bool SendId { get; set; }

        /// <summary>
        /// Свернут ли портлет
        /// </summary>
        public bool IsMinimised { get; set; }

        /// <summary>
        /// Уникальное название (при копировании)
        /// </summary>
        public bool IsUniqueName { get; set; }
        public bool IsDefaultGrouping { get; set; }

        /// <summary>
        /// Resolution order: an undefined type uses the area caption; a missing task or a copied
        /// portlet's unique name keeps Name; otherwise the caption of the controller whose
        /// component name matches TaskId ignoring case.
        /// </summary>
        public string WebName
        {
            get
            {
                if (Type == PortletType.NotDefined)
                    return WebLocalizationHelper.GetAreaCaption(Name);
                if (TaskId == null || IsUniqueName)
                    return Name;

                var handler = IocContainerExt.GetControllerHandlers()
                    .Find(sel => sel.ComponentModel.Name.Equals(TaskId, StringComparison.InvariantCultureIgnoreCase));
                return handler != null
                    ? WebLocalizationHelper.GetControllerCaption(handler.ComponentModel.Implementation)
                    : Name;
            }
        }

        /// <summary>
        /// The setting is read from the container on each construction and is taken as minutes; for
        /// example 5 gives 5 × 60 × 10,000,000 = 3,000,000,000 ticks.
        /// </summary>
        public long RefreshTimerValue { get; set; } = new TimeSpan(0, IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value, 0).Ticks;
    }

    public class ParamModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class LinkModel
    {
        public string Name { get; set; }

        public string TaskId { get; set; }

        public bool IsModified { get; set; }

        public bool IsChecked { get; set; }

        public int PositionInList { get; set; }

        public List<ParamModel> Params { get; set; }
    }

    public class GroupsModel
    {
        public string Name { get; set; }

        public int PositionInList { get; set; }

        public List<LinkModel> Links { get; set; }
    }


    public class PortletPositionInListComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Nulls sort after all items. Both arguments must implement IPortletPositionInList or the
        /// cast throws. For positions 3 and 7 the result is -4, so 3 comes first.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null)
                return y == null ? 0 : 1;
            if (y == null)
                return -1;

            return ((IPortletPositionInList)x).PositionInList - ((IPortletPositionInList)y).PositionInList;
        }
    }

    public class ListOfLinksModel
    {
        public string Name { get; set; }

        public IList<LinkOfListP> Links { get; private set; }

        public bool IsDefaultGrouping { get; private set; }

        public ISet<PortletGroup> Groups { get; private set; }

        /// <summary>
        /// The id must parse as a long, or long.Parse throws FormatException. If no portlet of the
        /// current user's dashboards has that id, First throws InvalidOperationException.
        /// </summary>
        public ListOfLinksModel(string portletId)
        {
            var dashboardHelper = IocContainer.Get<IDashboardHelper>();
            try
            {
                var dashboards = dashboardHelper.GetDashboardsForCurrentUser(null);
                var portlet =
                    dashboards.SelectMany(sel => sel.Portlets).First(sel => sel.Id == long.Parse(portletId));
                Init(portlet);
                // The default-view replacement runs over portlet.Links, the source links,
                // including those Init dropped as not allowed.
                SetDefaultLinksIfNeeded(portlet.Links.AsReadOnlyCollection());
            }
            finally
            {
                // The helper is released even when parsing or the lookup throws.
                IocContainer.Release(dashboardHelper);
            }
        }

        /// <summary>
        /// Each posted link becomes checked. Id and PositionInList stay at their defaults. A link
        /// with null Params throws on ConvertAll.
        /// </summary>
        public ListOfLinksModel(List<LinkModel> links)
        {
            var list = links
                .Select(link =>
                        new LinkOfListP
                        {
                            Name = link.Name,
                            Params = new HashSet<ParameterL>(link.Params.ConvertAll(x => new ParameterL
                            {
                                Name = x.Name,
                                Value = x.Value
                            })),
                            ReferenceTaskId = link.TaskId,
                            IsModified = link.IsModified,
                            IsChecked = true
                        })
                .ToList();

            Links = list;

            SetDefaultLinksIfNeeded(list);
        }

        /// <summary>
        /// Keeps only links whose task the current user may open, ordered by PositionInList, and
        /// resolves each display name through GetWebName. With ignoreCheck set, every link comes
        /// out unchecked.
        /// </summary>
        private void Init(Portlet portlet, bool ignoreCheck = false)
        {
            var userSession = IocContainer.Get<IUserSession>();
            var allowedUserTasks = userSession.GetTasksAllowed<ControllerActionMd>();
            IsDefaultGrouping = portlet.IsDefaultGrouping;
            Groups = portlet.Groups;
            Links = portlet.Links.Where(l => allowedUserTasks.IsTaskReferenceAllowed(l.ReferenceTaskId))
                .OrderBy(l => l.PositionInList)
                .Select(link =>
                    new LinkOfListP
                    {
                        Id = link.Id,
                        Name = GetWebName(link),
                        Params = link.Params,
                        PositionInList = link.PositionInList,
                        ReferenceTaskId = link.ReferenceTaskId,
                        IsModified = link.IsModified,
                        IsChecked = !ignoreCheck && link.IsChecked
                    }).ToList();
        }

        private static string GetWebName(LinkOfListP link, bool realName = false)
        {
            //Элементы всплывающего окна "Избранное".
            if (link.ReferenceTaskId == null)
            {
                return link.Name;
            }

            // A name the user edited wins unless the caller asks for the real name, as
            // GetRealWebName does.
            if (!realName && link.IsModified)
            {
                return link.Name;
            }

            // A link tied to a menu item takes that item's localized name when the cache holds it.
            string menuId = link.GetMenuId();
            if (menuId != null)
            {
                var menu = CacheOfMenuItems.GetActionNotSecure(menuId);
                if (menu != null)
                {
                    return menu.GetLocalizedName();
                }
            }
            //Выявление по Контроллеру
            var handlerInfo = IocContainerExt.GetControllerHandlers()
                .Find(sel => sel.ComponentModel.Name.Equals(link.ReferenceTaskId.ToLowerInvariant(), StringComparison.InvariantCulture));

            string  refId = link.ReferenceTaskId;
            // For an action link such as "area#ctrl#actionlink#x", the parent reference becomes
            // "area#ctrl". The name up to the first backslash becomes the parent name, so
            // "Orders\New" gives "Orders". The name must contain a backslash or Substring throws.
            // A non-empty parent caption gives "<caption>\" plus the add-entity caption; otherwise
            // the controller lookup below decides.
            if (refId.IndexOf("#actionlink#", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                var parentLink = new LinkOfListP() {
                    ReferenceTaskId = String.Join("#", refId.Split('#').Take(2)),
                    Name = link.Name.Substring(0, link.Name.IndexOf('\\'))
                };
                var name = GetWebName(parentLink);
                if(!String.IsNullOrEmpty(name))
                    return name + "\\" + SR.LinksPortletAddEntity;
            }

            return handlerInfo != null
                ? WebLocalizationHelper.GetControllerCaption(handlerInfo.ComponentModel.Implementation) 
                : link.Name;
        }

        /// <summary>A link is valid while the task it opens is still known (its controller resolves to an entity type).</summary>
        public static bool IsEntityLinkValid(LinkOfListP link)
        {
            if (link == null) throw new ArgumentNullException(nameof(link));

            // Returns false for a null task reference before resolving the entity type.
            return link.ReferenceTaskId != null && GetLinkEntityType(link) != null;
        }

        public static Type GetLinkEntityType(LinkOfListP link)
        {
            if (link == null) throw new ArgumentNullException(nameof(link));

            return ControllerTools.GetEntityTypeByHandlerUrl(GetUrlString(link));
        }

        private static string GetUrlString(LinkOfListP link)
        {
            // Builds "area/controller" from the link's URL parameters; both keys are read without
            // a check.
            var urlParam = link.GetUrlDictionary();
            return $"{urlParam["area"]}/{urlParam["controller"]}";
        }

        public static LocalizedTaskCategory GetLinkCategoryName(LinkOfListP link)
        {
            if (link == null) throw new ArgumentNullException(nameof(link));
            // Looks up the controller by the "area/controller" prefix and wraps its task category
            // with the category's full display text.
            var category = ControllersMetadata.GetTaskCategory(ControllerTools.GetCachedControllerHandlerInfoByPrefix(GetUrlString(link)).ControllerType);
            return new LocalizedTaskCategory(category.GetFullDisplay(), category);
        }
        
        public static string GetRealWebName(LinkOfListP link)
        {            
            return GetWebName(link, true);
        }

        public static GridPortletConfigModel GetLinkFiltersViews(PortletLinkReadOnlyModel link)
        {
            // The Try result is ignored, so the caller receives whatever configModel holds when no
            // configuration is found.
            DashboardHelper.TryGetPortletConfigModel(ControllerTools.GetCachedControllerHandlerInfo(link.ReferenceTaskId), link.ReferenceTaskId, out var configModel);
            return configModel;
        }

        /// <summary>
        /// Устанавливает связь на табличный вид "Стандартный", если администратор системы указал 
        /// в системной настройки что подключение к предопределенным табличным видам выключено.
        /// </summary>
        /// <param name="links">Связи объекта панели.</param>
        private static void SetDefaultLinksIfNeeded(IReadOnlyCollection<LinkOfListP> links)
        {
            // Both settings are read on every call and act independently: filters are reset first,
            // then layouts.
            bool hideFilters = IocContainer.Get<HideAllPredefinedFiltersSettings>().Value;
            bool hideLayouts = IocContainer.Get<HideAllPredefinedLayoutsSettings>().Value;

            if (hideFilters)
            {
                SetDefaultFilterLinksIfNeeded(links);
            }
            if (hideLayouts)
            {
                SetDefaultLayoutLinksIfNeeded(links);
            }
        }

        private static void SetDefaultLayoutLinksIfNeeded(IReadOnlyCollection<LinkOfListP> links)
        {
            ReplaceLinksToDefault(links, "LayoutName", "LayoutId", "DEFVIEW");
        }

        private static void SetDefaultFilterLinksIfNeeded(IReadOnlyCollection<LinkOfListP> links)
        {
            ReplaceLinksToDefault(links, "FilterName", "FilterId", "DEFFLTR");
        }

        /// <summary>
        /// Заменить значения для всех полей пользовательских и предопределенных фильтров.
        /// </summary>
        /// <param name="links">Связи объекта панели.</param>
        /// <param name="paramName">Имя поля с именем фильтра.</param>
        /// <param name="defName">Заменяем на значение.</param>
        private static IEnumerable<LinkOfListP> ReplaceLinksToDefault(IReadOnlyCollection<LinkOfListP> links, string paramName, string paramIdName, string defName)
        {
            foreach (var link in links)
            {
                // Only the first parameter with each name is changed. For example, FilterName
                // "MyOrders" becomes "DEFFLTR" and FilterId becomes "0". Links without these
                // parameters are left untouched.
                var filter = link.Params.FirstOrDefault(p => p.Name == paramName);
                if (filter != null)
                {
                    filter.Value = defName;
                }
                var filterId = link.Params.FirstOrDefault(p => p.Name == paramIdName);
                if (filterId != null)
                {
                    filterId.Value = "0";
                }
            }
            // The collection is changed in place; the returned sequence is the same collection,
            // and the callers shown ignore it.
            return links;
        }
    }

    public class LocalizedTaskCategory
    {
        public string Name { get; set; }

        public IEntityCategory Category { get; set; }

        public LocalizedTaskCategory(string name, IEntityCategory category)
        {
            Name = name;
            Category = category;
        }

        public override bool Equals(object obj)
        {
            // Equality requires the exact same runtime type and compares only CategoryUID, so two
            // instances with different Names are equal. A null Category on either side throws.
            return obj != null && GetType() == obj.GetType() &&
                   Category.CategoryUID == ((LocalizedTaskCategory)obj).Category.CategoryUID;
        }

        public override int GetHashCode()
        {
            // Hashes the same CategoryUID that Equals compares, which keeps instances consistent
            // in sets and dictionaries.
            return Category.CategoryUID.GetHashCode();
        }
    }
}
