/*
 * Builds HTML/JavaScript template fragments for grid columns that link to a related entity,
 * showing a count with a glyph icon. The template uses hash-delimited expressions that are
 * evaluated later against each data row. The one-argument class emits the span with no extra data
 * attributes. The two-argument class first resolves an extension-controller action URL, turns it
 * with the current row id into data attributes, and passes them into the same shared template
 * method.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder
{
    /// <summary>
    /// The glyph icon is fixed at construction, and the entity caption for the tooltip comes from
    /// TIndirectEntity.
    /// </summary>
    public abstract class BaseIndirectColumnBuilder<TIndirectEntity> : IIndirectColumnBuilder<TIndirectEntity>, IIndirectColumnBuilder
        where TIndirectEntity : class
    {

        protected BaseIndirectColumnBuilder(string glyphicon)
        {
            Glyphicon = glyphicon;
        }

        public Type IndirectEntityType
        {
            get { return typeof(TIndirectEntity); }
        }
        public string Glyphicon
        {
            get;
        }
        public string CustomFuncOnAfterDataBound
        {
            get;
            protected set;
        }

        public virtual string GenerateColummnTemplate(Type entityType, string value, string oneItemLink, ColumnLink columnLink, BaseModelContext modelContext)
        {
            // entityType and modelContext are ignored here; passing null makes the interpolated
            // attribute slot render as empty text.
            return GenerateColummnTemplateImpl(value, oneItemLink, columnLink, null);
        }

        protected virtual string GenerateColummnTemplateImpl(string value, string oneItemLink, ColumnLink columnLink, object dataAsJsParam)
        {
            // Precondition: oneItemLink must contain '=', or indexing [1] throws; only the text
            // between the first and second '=' is kept. Example: "#=item#" splits to "#" and
            // "item#", giving "item " after '#' becomes a space.
            string oneItemAsJSVariable = oneItemLink.Split('=')[1].Replace('#', ' ');
            // When the row value is exactly 1 and the variable is defined, the span links straight
            // to that single item; otherwise it uses the column's general entity link.
            string oneItemLinkfinal = @"# if (" + value + @" == 1 && " + oneItemAsJSVariable + @" != undefined) {#" + oneItemLink + @"#} else {#" + columnLink.LinkToEntity + @"#} #";
            // The column's data attribute is written only when the value is not 1. The span also
            // declares the variable if it is undefined, so the condition above can be evaluated
            // without an error.
            string refrnc = $"\r\n<span\r\n    # if ({value} != 1) {{#{columnLink.LinkDataAttr}#}} #\r\n    # if(typeof({oneItemAsJSVariable}) == undefined){{var {oneItemAsJSVariable};}}#\r\n    class='{(string.IsNullOrWhiteSpace(oneItemLinkfinal) ? string.Empty : "card-link")} load-last-value'\r\n    data-card-link=\"{oneItemLinkfinal}\"\r\n    {dataAsJsParam}\r\n    title='{LocalizationHelper.GetEntityCaption(IndirectEntityType)}'\r\n    >\r\n    <span class=''>#= {value} #</span>\r\n    <span class='glyphicon {Glyphicon}'></span>\r\n</span>\r\n";
            return refrnc;
        }

        /// <summary>
        /// Очень часто нужная ссылка на методы уснсширения заданного контроллера
        /// </summary>
        /// <typeparam name="TExtController">Заданный тип контроллера-расширения, для которого устанавливается Url действия</typeparam>
        /// <param name="expr">Действие</param>
        /// <returns>Url контроллера-расширения</returns>
        protected string GetLinkOnExtensionControllerAction<TExtController>(Type entityType, BaseModelContext modelContext, Expression<Action<TExtController>> expr)
        {
            // Both arguments are dereferenced below, so null is rejected up front.
            if (entityType == null) throw new ArgumentNullException(nameof(entityType));
            if (modelContext == null) throw new ArgumentNullException(nameof(modelContext));

            // The action name is taken from the expression, and the route is restricted to
            // controllers derived from the generic read-only extensions base within the current
            // area and controller.
            return ControllerTools.GetLinkConstrained(
                entityType.FullName, modelContext.UrlPrefix,
                TypeReflection.GetMethodName(expr),
               new LinkResolveConstraintByPrincipalByBaseTypeByRoute(entityType.FullName, typeof(Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<,,,,>), modelContext.AreaName, modelContext.ControllerName));
        }
    }


    public abstract class BaseIndirectColumnBuilder<TIndirectEntity, TExtController> : BaseIndirectColumnBuilder<TIndirectEntity>
    where TIndirectEntity : class
    {

        protected BaseIndirectColumnBuilder(string glyphicon, Expression<Action<TExtController>> expressionOnControllerAction) : base(glyphicon)
        {
            ControllerAction = expressionOnControllerAction;
        }

        public Expression<Action<TExtController>> ControllerAction
        {
            get;
        }

        /// <summary>
        /// Unlike the base version, this override uses entityType and modelContext to build extra
        /// data attributes for the span.
        /// </summary>
        public override string GenerateColummnTemplate(Type entityType, string value, string oneItemLink, ColumnLink columnLink, BaseModelContext modelContext)
        {
            var linkParams = GetAdditionalData(entityType, modelContext);
            string dataAsJsParam = GetParamsAsDataAttributes(linkParams);
            return GenerateColummnTemplateImpl(value, oneItemLink, columnLink, dataAsJsParam);
        }

        protected virtual Dictionary<string, object> GetAdditionalData(Type entityType, BaseModelContext modelContext)
        {
            string linkToOnlyOneEntity = this.GetLinkOnExtensionControllerAction(entityType, modelContext, ControllerAction);
            // The placeholder expands per row to the field named by the entity's property path, so
            // lastValueLink becomes the action URL followed by that row's id.
            string jsParamReplacement = $"#={new PropertyPathInfo(entityType).PropertyPath_AsFieldName}#";
            return new Dictionary<string, object>()
                        {
                            {"currentId", jsParamReplacement },
                            {"lastValueLink", $"{linkToOnlyOneEntity}{jsParamReplacement}" }
                        };
        }

        protected string GetParamsAsDataAttributes(Dictionary<string, object> linkParams)
        {
            System.Web.Routing.RouteValueDictionary rl = new System.Web.Routing.RouteValueDictionary(linkParams);
            var strings = new List<string>();
            foreach (var item in rl)
            {
                // A null value becomes an empty attribute value, e.g. data-currentId=''.
                object v = item.Value ?? "";
                strings.Add("data-" + item.Key + "='" + Convert.ToString(v) + "'");
            }

            return string.Join(" ", strings.ToArray());
        }
    }
}
