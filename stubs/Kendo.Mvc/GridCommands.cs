// Stand-in for Kendo.Mvc: grid command columns, editor template names and the batch-edit toolbar buttons.
using System;
using System.Collections.Generic;
using System.Web;

namespace Kendo.Mvc.UI.Fluent
{
    public partial class GridBoundColumnBuilder<T>
    {
        /// <summary>The editor template the cell is edited with.</summary>
        public GridBoundColumnBuilder<T> EditorTemplateName(string name) => Set("editor", name);
        /// <summary>The view data the editor template is rendered with.</summary>
        public GridBoundColumnBuilder<T> EditorViewData(object viewData) => Set("editorViewData", viewData);
        /// <summary>The client function telling whether a row's cell can be edited.</summary>
        public GridBoundColumnBuilder<T> Editable(string handler) => Set("editable", handler);
    }

    /// <summary>A column of command buttons.</summary>
    public class GridActionColumnBuilder : GridColumnBuilderBase<GridActionColumnBuilder>
    {
        public List<GridCustomActionCommandBuilder> Commands { get; } = new List<GridCustomActionCommandBuilder>();
        public GridCustomActionCommandBuilder Custom(string text) { var c = new GridCustomActionCommandBuilder(text); Commands.Add(c); return c; }
    }

    /// <summary>A button of a command column: its text and the client handler of its click.</summary>
    public class GridCustomActionCommandBuilder
    {
        public GridCustomActionCommandBuilder(string text) { Text = text; }
        public string Text { get; }
        public string ClickHandler { get; private set; }
        public GridCustomActionCommandBuilder Click(string handler) { ClickHandler = handler; return this; }
    }

    public partial class GridColumnFactory<T>
    {
        internal List<GridActionColumnBuilder> CommandColumns { get; } = new List<GridActionColumnBuilder>();
        public GridActionColumnBuilder Command(Action<GridActionColumnBuilder> configure)
        {
            var column = new GridActionColumnBuilder();
            configure?.Invoke(column);
            CommandColumns.Add(column);
            return column;
        }
    }

    /// <summary>The toolbar's save and cancel buttons of batch editing.</summary>
    public class GridToolBarSaveBuilder
    {
        private readonly IList<string> _templates; private readonly int _index;
        private string _save = "Save changes", _cancel = "Cancel changes";
        internal GridToolBarSaveBuilder(IList<string> templates) { _templates = templates; _index = templates.Count; templates.Add(null); Render(); }
        public GridToolBarSaveBuilder SaveText(string text) { _save = text; Render(); return this; }
        public GridToolBarSaveBuilder CancelText(string text) { _cancel = text; Render(); return this; }
        private void Render() => _templates[_index] = "<a class=\"k-button k-grid-save-changes\" href=\"#\">" + HttpUtility.HtmlEncode(_save)
            + "</a><a class=\"k-button k-grid-cancel-changes\" href=\"#\">" + HttpUtility.HtmlEncode(_cancel) + "</a>";
    }

    public partial class GridToolBarCommandFactory<T>
    {
        public GridToolBarSaveBuilder Save() => new GridToolBarSaveBuilder(Templates);
    }
}
