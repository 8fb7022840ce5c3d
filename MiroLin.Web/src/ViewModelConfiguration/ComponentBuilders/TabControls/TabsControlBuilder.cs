/*
 * Builds tabbed markup in two steps. Items runs a callback that fills a TabsItemBuilder with tab
 * descriptions. ToHtml then renders a nav-tabs list of headers and a tab-content block of panes.
 * Each header and its pane share an id made from ControlId and the tab's 1-based position. Hidden
 * tabs get no header, and their content goes into a separate hidden div placed after the panel.
 * The active tab is the first one flagged Selected, or otherwise the index given to SelectedIndex.
 * Model metadata can ask for the whole panel to be hidden until the page is ready.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls
{
    public class TabsItemBuilder
    {
        private IList<TabInfo> _mTabs;

        /// <summary>
        /// The list is created on first access, so a builder that never had Add called renders no
        /// tabs.
        /// </summary>
        internal IList<TabInfo> Tabs
        {
            get
            {
                return _mTabs ?? (_mTabs = new List<TabInfo>());
            }
        }

        /// <summary>
        /// Tabs keep the order of the Add calls, which sets both their rendered order and their
        /// numbered ids; it returns itself so calls can be chained.
        /// </summary>
        public TabsItemBuilder Add(string name, Func<object, object> html, bool selected, bool isHidden, bool isExtender, string @class)
        {
            Tabs.Add(new TabInfo
            {
                Name = name,
                Content = html,
                Selected = selected,
                IsHidden = isHidden,
                IsExtender = isExtender,
                Class = @class
            });
            return this;
        }


    }

    public class TabsControlBuilder : BaseTabControl<TabsControlBuilder>
    {
        public TabsControlBuilder(HtmlHelper htmlHelper) : base(htmlHelper)
        {
            ControlName = "tabs";
        }


        private TabsItemBuilder TabsItemBuilder { get; set; }


        /// <summary>
        /// Each call replaces the previous item builder, so only the tabs added in the last call
        /// are rendered.
        /// </summary>
        public TabsControlBuilder Items(Action<TabsItemBuilder> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            TabsItemBuilder = new TabsItemBuilder();
            action.Invoke(TabsItemBuilder);
            return this;

        }

        /// <summary>
        /// Sets selectedIndex to the position of the first tab flagged Selected; for example, flags
        /// false, true, true give 1. If no tab is flagged, the value from SelectedIndex is kept, or
        /// 0 by default.
        /// </summary>
        private void SetSelected()
        {
            var tabs = TabsItemBuilder.Tabs;
            var i = 0;
            foreach (var tab in tabs)
            {
                if (tab.Selected)
                {
                    selectedIndex = i;
                    break;
                }
                i++;
            }

        }

        /// <summary>
        /// Items must be called before this method, because SetSelected and the loop read
        /// TabsItemBuilder directly.
        /// </summary>
        public MvcHtmlString ToHtml()
        {
            var outerTag = new TagBuilder("div");
            outerTag.MergeAttribute("id", ControlId);
            outerTag.MergeAttribute("role", "tabpanel");
            outerTag.AddCssClass("");

            var ulTag = new TagBuilder("ul");
            ulTag.AddCssClass("nav nav-tabs");
            ulTag.MergeAttribute("role", "tablist");

            var tabsContentTag = new TagBuilder("div");
            tabsContentTag.AddCssClass("tab-content");

            var hiddenContent = new TagBuilder("div");
            hiddenContent.AddCssClass("hidden");
            var idx = 0;
            SetSelected();
            foreach (var tab in TabsItemBuilder.Tabs)
            {
                var liActive = "";
                var contentActiveClass = "tab-pane fade";
                // The index counts hidden tabs too, so selecting a hidden tab leaves no visible
                // header marked active.
                if (selectedIndex == idx)
                {
                    liActive = "active";
                    contentActiveClass = "tab-pane fade in active";
                }

                // The pre-increment makes ids 1-based: with ControlId "tabs_42", the second tab
                // gets "tabs_42-2", which is used by the href, aria-controls and the pane id.
                var tabTargetId = ControlId + "-" + ++idx;

                if (!tab.IsHidden)
                {
                    var liTag = new TagBuilder("li");
                    liTag.MergeAttribute("role", "presentation");
                    liTag.AddCssClass(liActive);
                    liTag.AddCssClass(tab.Class);
                    var headerTag = new TagBuilder("a");
                    headerTag.MergeAttribute("href", "#" + tabTargetId);
                    headerTag.MergeAttribute("data-toggle", "tab");
                    headerTag.MergeAttribute("aria-controls", tabTargetId);
                    headerTag.MergeAttribute("role", "tab");
                    headerTag.SetInnerText(tab.Name);
                    if (tab.IsExtender)
                    {
                        headerTag.AddCssClass("extender");
                    }

                    liTag.InnerHtml = headerTag.ToString();
                    ulTag.InnerHtml += liTag;
                }



                var tabContentTag = new TagBuilder("div");
                tabContentTag.AddCssClass(contentActiveClass);
                tabContentTag.MergeAttribute("id", tabTargetId);
                tabContentTag.MergeAttribute("role", "tabpanel");
                // Content is a template invoked with a null argument; a tab without content
                // renders an empty pane.
                tabContentTag.InnerHtml = tab.Content?.Invoke(null).ToString();
                if (tab.IsHidden)
                {
                    // A hidden tab adds only its content to the hidden div, without the pane
                    // wrapper or its id.
                    hiddenContent.InnerHtml += tabContentTag.InnerHtml;
                }
                else
                {
                    tabsContentTag.InnerHtml += tabContentTag;
                }
            }

            // The header list comes before the panes inside the outer div; hiddenContent is
            // appended outside that div in the returned string.
            outerTag.InnerHtml = ulTag.ToString() + tabsContentTag;
            if (IsHideBeforeReady())
            {
                outerTag.AddCssClass("hidden");
                outerTag.AddCssClass("hide-before-ready");
            }
            return new MvcHtmlString(outerTag + "" + hiddenContent);
        }

        /// <summary>
        /// It reads the view's model metadata, switching to the "Entity" property's metadata when
        /// the model type is an entity with extenders. It returns true only when the resulting
        /// model type implements IEntity and has a HideBeforeReady additional value.
        /// </summary>
        bool IsHideBeforeReady()
        {
            var modelMetadataParent = HtmlHelper.ViewData.ModelMetadata;
            if (TypeExtentions.IsEntityWithExtenders(modelMetadataParent.ModelType))
                modelMetadataParent = ModelMetadataExtentions.GetPropertyMetadata(modelMetadataParent, "Entity", false);

            if (TypeExts.IsImplementInterface(modelMetadataParent.ModelType, typeof(IEntity)) && modelMetadataParent.AdditionalValues.ContainsKey("HideBeforeReady"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A static form of TabsItemBuilder.Add that checks the builder for null first.
        /// </summary>
        public static void AddTabs(TabsItemBuilder builder, string name, Func<object, object> content, bool selected, bool isHidden, bool isExtender, string @class)
        {
            if (builder == null)
                throw new ArgumentNullException("builder");
            builder.Add(name, content, selected, isHidden, isExtender, @class);
        }
    }
}
