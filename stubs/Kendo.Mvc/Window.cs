// Stand-in for Kendo.Mvc: the window widget (a dialog the page opens, with its title-bar actions and size) and the
// grid's autoBind option (the grid reads its data source only when the page asks), the data source's autoSync.
using System.Collections.Generic;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public partial class WidgetFactory
    {
        public WindowBuilder Window() => new WindowBuilder(HtmlHelper);
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public partial class GridBuilder<T>
    {
        public GridBuilder<T> AutoBind(bool value) { Options["autoBind"] = value; return this; }
    }

    public partial class AjaxDataSourceBuilder<T>
    {
        public AjaxDataSourceBuilder<T> AutoSync(bool value) => Set("autoSync", value);
    }

    public class WindowBuilder : WidgetBuilderBase<WindowBuilder>
    {
        public WindowBuilder(System.Web.Mvc.HtmlHelper helper) : base(helper, "kendoWindow", "div") { }
        public WindowBuilder Actions(System.Action<WindowActionsBuilder> configure)
        {
            var actions = new WindowActionsBuilder();
            configure?.Invoke(actions);
            Options["actions"] = actions.Names.ToArray();
            return this;
        }
        public WindowBuilder Resizable() { Options["resizable"] = true; return this; }
        public WindowBuilder Draggable() { Options["draggable"] = true; return this; }
        public WindowBuilder Width(int pixels) { Options["width"] = pixels; return this; }
        public WindowBuilder Modal(bool value) { Options["modal"] = value; return this; }
        public WindowBuilder Visible(bool value) { Options["visible"] = value; return this; }
    }

    public class WindowActionsBuilder
    {
        internal List<string> Names { get; } = new List<string>();
        public WindowActionsBuilder Maximize() { Names.Add("Maximize"); return this; }
        public WindowActionsBuilder Close() { Names.Add("Close"); return this; }
    }
}
