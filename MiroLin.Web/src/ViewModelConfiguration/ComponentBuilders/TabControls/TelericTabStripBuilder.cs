/*
 * Builds a Kendo tab strip: the constructor stores the caller's tab-adding action, and Telerik()
 * later hands it to Kendo along with the base class's ControlId and selectedIndex. AddTab is a
 * helper that such an action can call to add one named tab.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls
{
    public class TelericTabStripBuilder : BaseTabControl<TelericTabStripBuilder>
    {
        /// <summary>
        /// The tab items are not added here; addTabsAction is only stored and then passed to Kendo
        /// when Telerik() builds the strip.
        /// </summary>
        public TelericTabStripBuilder(HtmlHelper helper, Action<TabStripItemFactory> addTabsAction) : base(helper)
        {
            AddTabsAction = addTabsAction;
            ControlName = "TabStrip";
        }

        private Action<TabStripItemFactory> AddTabsAction { get; set; }

        public TabStripBuilder Telerik()
        {
            // Each call starts a new Kendo builder and adds an HTML attribute named display with
            // the value block.
            return HtmlHelper
                .Kendo()
                .TabStrip()
                .HtmlAttributes(new Dictionary<string, object> { { "display", "block" } })
                .Name(ControlId)
                .Items(AddTabsAction)
                .SelectedIndex(selectedIndex);
        }

        public static void AddTab(TabStripItemFactory tabstrip, string tabName, Func<object, object> tabContent)
        {
            // Only the factory is checked; tabName and tabContent go to Kendo as given.
            if (tabstrip == null)
                throw new ArgumentNullException("tabstrip");

            tabstrip.Add().Text(tabName).Content(tabContent);
        }
    }
}
