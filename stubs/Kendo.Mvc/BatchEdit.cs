// Stand-in for Kendo.Mvc: the settings of grids edited in place and saved in batches (edit mode, batch data source with
// its update request, model fields that cannot be edited) and the numeric editor bound to a view's model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public enum GridEditMode { InLine, InCell, PopUp }

    public static class HtmlHelperModelExtension
    {
        /// <summary>The widget factory of a typed view: it also builds editors bound to the view's model.</summary>
        public static WidgetFactory<TModel> Kendo<TModel>(this HtmlHelper<TModel> helper) => new WidgetFactory<TModel>(helper);
    }

    public class WidgetFactory<TModel> : WidgetFactory
    {
        public WidgetFactory(HtmlHelper<TModel> helper) : base(helper) { }

        /// <summary>A numeric text box named after the expression (within the current template) with its value.</summary>
        public NumericTextBoxBuilder<TValue> NumericTextBoxFor<TValue>(Expression<Func<TModel, TValue?>> expression) where TValue : struct
        {
            var name = HtmlHelper.ViewData.TemplateInfo.GetFullHtmlFieldName(ExpressionHelper.GetExpressionText(expression));
            var value = (TValue?)ModelMetadata.FromLambdaExpression(expression, (ViewDataDictionary<TModel>)HtmlHelper.ViewData).Model;
            return new NumericTextBoxBuilder<TValue>(HtmlHelper).Name(name).Value(value);
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public partial class GridBuilder<T>
    {
        public GridBuilder<T> Editable(Action<GridEditableSettingsBuilder> configure) => Option("editable", configure);
    }

    public class GridEditableSettingsBuilder : OptionsBuilder<GridEditableSettingsBuilder>
    {
        public GridEditableSettingsBuilder Mode(GridEditMode mode) => Set("mode", mode.ToString().ToLowerInvariant());
        public GridEditableSettingsBuilder Enabled(bool value) => Set("enabled", value);
        public GridEditableSettingsBuilder DisplayDeleteConfirmation(bool value) => Set("confirmation", value);
    }

    public partial class NumericTextBoxBuilder<T>
    {
        /// <summary>The culture (name) the value is written and read in.</summary>
        public NumericTextBoxBuilder<T> Culture(string culture) { Options["culture"] = culture; return this; }
    }

    public partial class AjaxDataSourceBuilder<T>
    {
        /// <summary>Changes are kept on the client and sent together (one update request for all changed rows).</summary>
        public AjaxDataSourceBuilder<T> Batch(bool value) => Set("batch", value);

        /// <summary>The action that saves a changed row.</summary>
        public AjaxDataSourceBuilder<T> Update(string action, string controller) => Update(u => u.Action(action, controller));

        /// <summary>The request that saves the changed rows.</summary>
        public AjaxDataSourceBuilder<T> Update(Action<CrudOperationBuilder> configure)
        {
            var update = new CrudOperationBuilder();
            configure?.Invoke(update);
            var transport = Options.TryGetValue("transport", out var existing) ? (IDictionary<string, object>)existing : new Dictionary<string, object>();
            transport["update"] = update.Options;
            return Set("transport", transport);
        }
    }

    public partial class CrudOperationBuilder
    {
        public CrudOperationBuilder Action(string action, string controller, object routeValues = null)
        {
            var context = HttpContext.Current?.Request.RequestContext;
            return Url(context == null ? "/" + controller + "/" + action : new UrlHelper(context).Action(action, controller, routeValues as RouteValueDictionary ?? new RouteValueDictionary(routeValues)));
        }

        /// <summary>The action the expression calls, on its controller.</summary>
        public CrudOperationBuilder Action<TController>(Expression<Action<TController>> action) where TController : Controller
        {
            var controller = typeof(TController).Name;
            return Action(((MethodCallExpression)action.Body).Method.Name, controller.EndsWith("Controller", StringComparison.Ordinal) ? controller.Substring(0, controller.Length - "Controller".Length) : controller);
        }
    }

    public partial class DataSourceModelDescriptorFactory<T>
    {
        /// <summary>Fields whose values the user may not change (the editable option of the model's fields).</summary>
        public IDictionary<string, object> FieldOptions { get; } = new Dictionary<string, object>();

        public DataSourceModelFieldDescriptorBuilder Field<TValue>(Expression<Func<T, TValue>> expression)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            Fields.Add(name);
            var field = new DataSourceModelFieldDescriptorBuilder();
            FieldOptions[name] = field.Options;
            return field;
        }

        /// <summary>The model's fields as the client reads them: each name with its options.</summary>
        public IDictionary<string, object> FieldsWithOptions()
        {
            var fields = new Dictionary<string, object>();
            foreach (var name in Fields) fields[name] = FieldOptions.TryGetValue(name, out var options) ? options : new Dictionary<string, object>();
            return fields;
        }
    }

    public class DataSourceModelFieldDescriptorBuilder : OptionsBuilder<DataSourceModelFieldDescriptorBuilder>
    {
        public DataSourceModelFieldDescriptorBuilder Editable(bool value) => Set("editable", value);
    }
}
