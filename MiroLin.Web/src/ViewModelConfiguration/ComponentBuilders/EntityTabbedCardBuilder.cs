/*
 * Builds an entity card split into tabs, leaving the drawing of the tab strip to two delegates.
 * ToHtml stores the title and the default flag, then calls GetTabsHtml with the helper and
 * AddTabs. The tab-strip code calls AddTabs back with its own builder, and AddTabs hands each
 * entry of TabsInfo to AddTabAction. TabsInfo is built once and cached. If any property belongs to
 * a global page, there is one tab per page in page order, plus a hidden tab for the properties
 * tied to no page; otherwise a single tab holds the whole card. Each tab's content is a card
 * builder method, so a card is drawn only when its content is invoked.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using TabInfo = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders.TabInfo;
using TabsInfoList =
    System.Collections.Generic.IReadOnlyList<MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders.TabInfo>;

#endregion

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    ///     Сборщик карты с объединением руловских и глобальных 'страниц'
    /// </summary>
    public class EntityTabbedCardBuilder<TBuilder>
    {
        #region constructors

        /// <summary>
        ///     default constructor
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="addTabAction"></param>
        /// <param name="getTabsHtml"></param>
        /// <param name="isForEdit"></param>
        public EntityTabbedCardBuilder(HtmlHelper helper, AddTabs<TBuilder> addTabAction
            , GetTabsHtml<TBuilder> getTabsHtml, bool isForEdit = false)
        {
            // The delegates are stored as given; ToHtml calls GetTabsHtml and AddTabs calls
            // AddTabAction, so both must be non-null before ToHtml runs.
            HtmlHelper = helper;
            AddTabAction = addTabAction;
            GetTabsHtml = getTabsHtml;
            Editable = isForEdit;
        }

        #endregion

        #region properties

        #region protected

        /// <summary>
        ///     Горизонтальное выравнивание значения
        /// </summary>
        protected HorizontalAlignment DataAlign { get; set; }

        /// <summary>
        ///     Горизонтальное выравнивание заголовка
        /// </summary>
        protected HorizontalAlignment LabelAlign { get; set; }

        /// <summary>
        ///     Признак первоначальной инициализации сборщика pills
        /// </summary>
        protected bool IsDefault { get; set; }

        /// <summary>
        ///     Признак возможности редактирования значения
        /// </summary>
        protected bool Editable { get; set; }

        /// <summary>
        ///     Ссылка на сборщик макета размещения значений
        /// </summary>
        protected IPropertiesLayoutBuilder PropertiesLayoutBuilder { get; set; }

        /// <summary>
        ///     Отображать в виде таблицы
        /// </summary>
        protected bool IsShowAsTable { get; set; }

        /// <summary>
        ///     Ссылка на <see cref="HtmlHelper" />
        /// </summary>
        protected HtmlHelper HtmlHelper { get; set; }

        /// <summary>
        ///     Заголовок вкладки
        /// </summary>
        protected string TabTitle { get; set; }

        /// <summary>
        /// Делегат добавления вкладки на форму
        /// </summary>
        /// <remarks> Например BalanceJsonTabsAction</remarks>
        protected AddTabs<TBuilder> AddTabAction { get; set; }

        /// <summary>
        /// Делегат получения HTML содержимого вкладки форму
        /// </summary>
        /// <remarks> Например KendoPillsTabStrip</remarks>
        protected GetTabsHtml<TBuilder> GetTabsHtml { get; set; }

        /// <summary>
        ///     Свойство для ленивой инициализации
        /// </summary>
        protected TabsInfoList TabsInfo
        {
            get
            {
                // Computed on first read and kept for the builder's lifetime. The single-tab case
                // captures TabTitle, so ToHtml sets the title before anything reads this, and a
                // later ToHtml with another title still gets the first list.
                _mTabsInfo = _mTabsInfo ?? GetTabsInfo();

                return _mTabsInfo;
            }
        }

        /// <summary>
        ///     Свойство для ленивой инициализации
        /// </summary>
        protected bool HasGlobalPages
        {
            // Cached in a nullable field so that a false answer is remembered too. Since == binds
            // tighter than ??, the assignment runs only while the field is still null.
            get => _mHasGlobalPages ?? (_mHasGlobalPages = IsHasGlobalPages()) == true;
        }

        /// <summary>
        /// Метаданные сущности.
        /// </summary>
        protected virtual ModelMetadata EntityMetadata { get
        {
            // Taken from the view data on first read and then kept; a subclass may override this
            // to supply other metadata.
            _mEntityMetadata = _mEntityMetadata ?? HtmlHelper.ViewData.ModelMetadata;
                return _mEntityMetadata;
            }
        }

        #endregion

        #endregion

        #region private data for fill in lazy properties

        /// <summary>
        /// Backing fields for the lazy properties; null means not computed yet.
        /// </summary>
        private TabsInfoList _mTabsInfo;

        private bool? _mHasGlobalPages;

        private ModelMetadata _mEntityMetadata;

        #endregion

        /// <summary>
        ///     Получает <see cref="MvcHtmlString"/>
        /// </summary>
        /// <param name="tabTitle"></param>
        /// <param name="isDefault"></param>
        /// <returns></returns>
        public MvcHtmlString ToHtml(string tabTitle = null, bool isDefault = false)
        {
            // IsDefault and TabTitle must be set here, before GetTabsHtml causes TabsInfo to be
            // built. Without a title the model type's short name is used, so an entity of type
            // Order gets the tab "Order"; without metadata the title is empty.
            IsDefault = isDefault;
            TabTitle = tabTitle ?? EntityMetadata?.ModelType.Name ?? string.Empty;
            return GetTabsHtml(HtmlHelper, AddTabs);
        }

        /// <summary>
        ///     Получить информацию о 'pills'
        /// </summary>
        /// <returns></returns>
        protected virtual TabsInfoList GetTabsInfo()
        {
            if (EntityMetadata == null)
            {
                // No metadata means no tabs, and AddTabs then adds nothing.
                return Array.Empty<TabInfo>();
            }

            var result = new List<TabInfo>();
            if (HasGlobalPages)
            {
                result.AddRange(GetGlobalTabs());
            }
            else
            {
                // Without global pages, the whole entity card goes on one visible tab named after
                // TabTitle.
                result.Add(new TabInfo()
                    {
                        Name = TabTitle, Content = EntityToHtml, IsHidden = false
                    });
            }

            return result;
        }

        private bool IsHasGlobalPages()
        {
            // False without metadata; otherwise PageGroup decides from the entity's property list.
            return EntityMetadata != null && PageGroup.IsGlobalPageGroupExist(EntityMetadata.Properties);
        }

        private MvcHtmlString EntityToHtml(object o)
        {
            // Takes and ignores an object argument so it can serve as a tab's Content; each call
            // builds a fresh card builder.
            return EntityToHtml();
        }

        #region public

        /// <summary>
        ///     Добавляет вкладки на разметку
        /// </summary>
        /// <param name="builder"></param>
        private void AddTabs(TBuilder builder)
        {
            if (TabsInfo.Count == 0)
            {
                return;
            }

            foreach (var tabInfo in TabsInfo)
            {
                // Tabs are passed in list order; with global pages that is page order, with the
                // hidden tab of remaining properties last.
                AddTabAction(builder, tabInfo.Name, tabInfo.Content, tabInfo.Selected, tabInfo.IsHidden,
                    tabInfo.IsExtender, tabInfo.Class);
            }
        }

        /// <summary>
        /// Получает <see cref="MvcHtmlString"/>.
        /// </summary>
        /// <returns></returns>
        public MvcHtmlString EntityToHtml()
        {
            // Draws the whole entity without page filtering, using the layout chosen by the
            // parameterless GetEntityCardBuilder.
            var builder = GetEntityCardBuilder();

            return builder.ToHtml();
        }

        #endregion

        #region private

        /// <summary>
        /// Представление объединяет в себе страницу ГС/руловые и сущность (если она было до вкладок включительно)
        /// </summary>
        /// <param name="page">Страница и сущьность</param>
        /// <returns></returns>
        private EntityCardBuilder GetEntityCardBuilder(IEnumerable<PageInfo> page)
        {
            // Starts from a fresh full card builder and narrows its layout to the given pages.
            var entityCardBuilder = GetEntityCardBuilder();

            if (!(entityCardBuilder.LayoutBuilder is PagedLayoutBuilder pagedLayoutBuilder))
            {
                // A layout that is not a PagedLayoutBuilder cannot be narrowed, so null is
                // returned and TryGetTabInfoFor makes no tab.
                return null;
            }

            var pageList = page.ToList();
            var entityPagedLayoutBuilder = pagedLayoutBuilder.GetLayoutFor(pageList.Select(pi => pi.Property));

            // The first entry's name becomes the page key, so pageList[0] needs a non-empty
            // sequence; TryGetTabInfoFor checks this before calling. For the hidden remainder tab
            // that name is null.
            entityPagedLayoutBuilder.GlobalPageKey = pageList[0].Name;

            entityCardBuilder.LayoutBuilder = entityPagedLayoutBuilder;

            return entityCardBuilder;
        }

        #endregion

        #region protected

        /// <summary>
        /// Добавить на вкладки ГС.
        /// </summary>
        /// <returns></returns>
        private IList<TabInfo> GetGlobalTabs()
        {
            var result = new List<TabInfo>();

            // Выбираем свойства, принадлежащие сборкам
            var properties = new HashSet<ModelMetadata>(EntityMetadata.Properties);

            // Each property yields one PageInfo per global page key it has, so a property on two
            // pages appears in two groups. GroupBy and OrderBy buffer the whole sequence on the
            // first step, which lets ExceptWith below shrink the set while the loop runs.
            foreach (var group in properties.SelectMany(GetPropertiesByPages).GroupBy(pi => pi.Name).OrderBy(GetPageOrder))
            {
                var pageProperties = group.Select(pi => pi.Property);

                if (TryGetTabInfoFor(group, out var localTab))
                {
                    result.Add(localTab);
                    // Properties placed on a page are removed from the remainder; a page whose tab
                    // could not be built leaves its properties in the set.
                    properties.ExceptWith(pageProperties);
                }
            }

            // Вывод оставшихся свойств на последнюю вкладку.
            properties = new HashSet<ModelMetadata>(properties.Where(m => !m.AdditionalValues.ContainsKey("GlobalPageId") &&
                                                                          m.AdditionalValues.Keys.All(k => k.IndexOf("Page_") < 0)));
            // The remainder keeps only properties with no "GlobalPageId" entry and no
            // AdditionalValues key containing "Page_"; if none are left, no remainder tab is
            // added.
            if (TryGetTabInfoFor(properties.Select(p => new PageInfo() { Property = p}), out var globalTab))
            {
                // The remainder tab is always hidden and comes last.
                globalTab.IsHidden = true;
                result.Add(globalTab);
            }

            return result;
        }

        /// <summary>
        /// Получает номер вкладки для страницы ГС (чтоб правильно была отсортированы страницы из разных сборок).
        /// </summary>
        private int GetPageOrder(IGrouping<string, PageInfo> group)
        {
            // Every entry in a group has the same page name, which is also the AdditionalValues
            // key of that page's Page object, and the first property carrying it supplies Order.
            // If none does, the first property's own order is used; for example, a first property
            // with order 5 sorts its group as 5.
            foreach (var propertyInfo in group)
            {
                var pageKey = propertyInfo.Name;
                if (propertyInfo.Property.AdditionalValues.ContainsKey(pageKey))
                {
                    return ((Page)propertyInfo.Property.AdditionalValues[pageKey]).Order;
                }
            }

            return PropertyOrderAttribute.GetOrder(group.First().Property);
        }

        /// <summary>
        /// Получить элементы страницы сборки
        /// </summary>
        /// <param name="vp"></param>
        /// <returns></returns>
        private IEnumerable<PageInfo> GetPropertiesByPages(ModelMetadata vp)
        {
            var result = new List<PageInfo>();
            var pageKeys = PageGroup.GetGlobalPageKeys(vp);
            // A property on no global page yields no entries and so joins no group.
            if (pageKeys == null)
            {
                return result;
            }
            foreach (var pageKey in pageKeys)
            {
                result.Add(new PageInfo { Name = pageKey, Property = vp });
            }

            return result;
        }

        /// <summary>
        /// Получает вкладки на основе страниц.
        /// </summary>
        /// <param name="propertyInfos"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        private bool TryGetTabInfoFor(IEnumerable<PageInfo> propertyInfos, out TabInfo tab)
        {
            // tab is assigned on every path; on false it is an empty TabInfo that the callers
            // ignore.
            tab = new TabInfo();

            // Materialized once so the count check, the builder and the name lookup all see the
            // same entries.
            var infoList = propertyInfos.ToList();

            var properties = infoList.Select(pi => pi.Property);

            if (infoList.Count == 0)
            {
                return false;
            }

            var builder = GetEntityCardBuilder(infoList);
            if (builder == null)
            {
                return false;
            }

            // Name and selection come from the first entry: its Page object found by key, or the
            // property's global page name when no Page object is found.
            var vp = properties.First();
            var page = PageGroup.GetPageByKey(vp, infoList[0].Name);
            var name = page == null ? PageGroup.GetGlobalPageName(vp) : page.Name;

            // Content is the builder's ToHtml method, not its output, so the card is drawn only
            // when the tab-strip code invokes it.
            tab = new TabInfo()
            {
                Name =  name, Content =  builder.ToHtml, Selected =  page?.Selected ?? false
            };
            return true;
        }


        /// <summary>
        /// Получает представление карточки данных.
        /// </summary>
        /// <returns></returns>
        private EntityCardBuilder GetEntityCardBuilder()
        {
            // Four variants: a table or a regular card, each using the custom
            // PropertiesLayoutBuilder when one is set. The table form takes the label and data
            // alignments, while the regular form takes IsDefault instead.
            if (IsShowAsTable)
            {
                if (PropertiesLayoutBuilder == null)
                {
                    return HtmlHelper.GetEntityTableCardBuilder(Editable, EntityMetadata.PropertyName, labelAlign: LabelAlign, dataAlign: DataAlign);
                }

                return HtmlHelper.GetEntityTableCardBuilder(PropertiesLayoutBuilder, Editable,
                                                            EntityMetadata.PropertyName, labelAlign: LabelAlign, dataAlign: DataAlign);
            }

            if (PropertiesLayoutBuilder == null)
            {
                return HtmlHelper.GetEntityCardBuilder(Editable, EntityMetadata.PropertyName, IsDefault);
            }

            return HtmlHelper.GetEntityCardBuilder(PropertiesLayoutBuilder, Editable, EntityMetadata.PropertyName,
                                                   IsDefault);
        }

        #endregion

        /// <summary>
        /// Тип для определения "проектных" групп
        /// </summary>
        protected class PageInfo
        {
            /// <summary>
            /// Название и ключ
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Метаданные свойства
            /// </summary>
            public ModelMetadata Property { get; set; }
        }
    }
}
