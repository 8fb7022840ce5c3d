/*
 * Delegate shapes for tab controls: one adds a single named tab with content and flags to a
 * builder, the other renders the tabs to MvcHtmlString through an action that fills the builder.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders
{
    public delegate void AddTabs<in TBuilder>(TBuilder builder, string name, Func<object, object> content, bool selected,
        bool isHidden, bool isExtender, string @class);

    public delegate MvcHtmlString GetTabsHtml<out TBuilder>(HtmlHelper helper, Action<TBuilder> addTabbsAction);
}
