/*
 * Renders the editor markup for a reconciliation rule function: a labelled on/off toggle, a
 * dropdown of registered function codes, and a parameter table for each function that has
 * parameters. Only the table of the model's selected function is left visible. ToHtml drives the
 * whole run: it resolves the field-name prefix, filters the function list, then calls the
 * dropdown, parameter-row and per-type input helpers. The entity name and criterion flag are read
 * lazily, by reflection, from the "rcnRuleFunc" view-data entry. The field prefix and the list of
 * rendered type names live on the instance, so they carry over between parameters, and between
 * functions, within one builder.
 */
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Reconciliation
{
  public class RcnRuleFunctionBuilder
  {
    /// <summary>
    /// Matches the literal "rcnRuleFunc" view-data key that InitializePropertiesFromViewData and
    /// ToHtml look up.
    /// </summary>
    public const string TEMPLATE_NAME = "rcnRuleFunc";
    public const string DROP_DOWN_LIST_CLASS = "listBox list-box state editor field";
    public const string SIMPLE_TEXT_CLASS = "text-box single-line form-control";
    /// <summary>
    /// Composite format filled with a parameter index, e.g. index 2 gives "Params[2].Value";
    /// callers may put a field prefix in front.
    /// </summary>
    public const string PARAM_VALUE_PROP_NAME = "Params[{0}].Value";
    
    private string _entityNameString;
    private bool? _isCriterion;
    /// <summary>
    /// Type names already rendered by GetFuncParamHtml, used to make element ids unique across
    /// every parameter this instance renders.
    /// </summary>
    private IList<string> _typesStore;

    private RcnRuleFunctionBuilder() { }

    public RcnRuleFunctionBuilder(HtmlHelper helper, bool isForEdit)
    {
      // Cast with as, so a helper whose model type is not RcnRuleFunc leaves Helper null.
      Helper = helper as HtmlHelper<RcnRuleFunc>;
      Editable = isForEdit;
    }

    public HtmlHelper<RcnRuleFunc> Helper { get; }
    public bool Editable { get; }
    
    private string HtmlFieldPrefix { get; set; }

    /// <summary>
    /// If the view data supplies no entity name, the field stays null and every access re-reads the
    /// view data.
    /// </summary>
    private string EntityNameString
    {
      get
      {
        if (this._entityNameString == null)
          this.InitializePropertiesFromViewData();
        return this._entityNameString;
      }
    }

    /// <summary>
    /// Defaults to true when the view data has no "rcnRuleFunc" dictionary or its HtmlAttributes
    /// entry is missing or null.
    /// </summary>
    private bool IsCriterion
    {
      get
      {
        if (!this._isCriterion.HasValue)
          this.InitializePropertiesFromViewData();
        bool? isCriterion = this._isCriterion;
        if (!isCriterion.HasValue)
          return true;
        return isCriterion.GetValueOrDefault();
      }
    }

    private IList<string> Types
    {
      get
      {
        return this._typesStore ?? (this._typesStore = new List<string>());
      }
    }

    /// <summary>
    /// Returns early without setting anything when any link in
    /// ViewData["rcnRuleFunc"]["HtmlAttributes"] is absent; the attributes object is usually
    /// anonymous, hence the lookup by reflection.
    /// </summary>
    private void InitializePropertiesFromViewData()
    {
      if (!this.Helper.ViewData.ContainsKey("rcnRuleFunc") || !(this.Helper.ViewData["rcnRuleFunc"] is IDictionary<string, object> templateData) || !templateData.ContainsKey("HtmlAttributes"))
        return;
      object htmlAttributes = templateData["HtmlAttributes"];
      if (htmlAttributes == null)
        return;
      Type type = htmlAttributes.GetType();
      PropertyInfo entityTypeNameProperty = type.GetProperty("EntityTypeName");
      if (entityTypeNameProperty != null)
        this._entityNameString = entityTypeNameProperty.GetValue(htmlAttributes) as string;
      PropertyInfo isCriterionProperty = type.GetProperty("IsCriterion");
      // A missing IsCriterion property counts as true; a present one is unboxed as bool.
      this._isCriterion = new bool?(isCriterionProperty == null || (bool) isCriterionProperty.GetValue(htmlAttributes));
    }

    public MvcHtmlString ToHtml()
    {
      TagBuilder containerTag = new TagBuilder("div");
      containerTag.AddCssClass("rcn-rule-func");
      
      RcnRuleFunc model = Helper.ViewData.Model;
      List<RcnRuleFunc> functions = (List<RcnRuleFunc>) RcnRuleFuncRegistry.Instance.Funcs;
      // A null model means no function is chosen: the toggle is off, the dropdown gets the
      // disabled class and every parameter table is hidden.
      bool isWoFunction = model == null;
      StringBuilder stringBuilder = PooledLargeStringBuilder.Get(1024);

      // MVC input helpers already prepend TemplateInfo's prefix themselves, so propertyPrefix is
      // filled only when the prefix comes from the template data instead; for example, "Rule"
      // there gives "Rule.Code".
      string _htmlFieldPrefixCombination = this.Helper.ViewData.TemplateInfo.HtmlFieldPrefix;
      string propertyPrefix = string.Empty;
      if (this.Helper.ViewData.ContainsKey("rcnRuleFunc") && string.IsNullOrWhiteSpace(_htmlFieldPrefixCombination))
      {
        var templateData = this.Helper.ViewData["rcnRuleFunc"] as IDictionary<string, object>;
        _htmlFieldPrefixCombination = (templateData != null && templateData.ContainsKey("HtmlFieldPrefix") ? templateData["HtmlFieldPrefix"] : null) as string;
        propertyPrefix = string.IsNullOrWhiteSpace(_htmlFieldPrefixCombination) ? string.Empty : _htmlFieldPrefixCombination + ".";
        this.HtmlFieldPrefix = _htmlFieldPrefixCombination;
      }

      // Criterion editors drop filter-only functions; otherwise the registry list is used as is
      // and never modified.
      if (this.IsCriterion)
        functions = functions.Where<RcnRuleFunc>(f => !f.IsForFilterOnly).ToList<RcnRuleFunc>();

      // Unlike propertyPrefix, this name includes a TemplateInfo prefix too, because it is handed
      // to builders that write the name attribute directly, e.g. "Rule.Params[{0}].Value".
      var funcParamPropName = (string.IsNullOrWhiteSpace(_htmlFieldPrefixCombination) ? string.Empty : _htmlFieldPrefixCombination + ".") + PARAM_VALUE_PROP_NAME;
      var rcnRuleFuncCodePropName = propertyPrefix + "Code";

      stringBuilder.Append(this.Helper.Label(rcnRuleFuncCodePropName, SR.Function));
      // The toggle's name comes from a fresh Guid's hash code each render; it is checked when the
      // model has a function.
      stringBuilder.Append(BooleanBuilder.GetHtml("rcn_rule_func_" + Guid.NewGuid().GetHashCode().ToStringInvariant(), !isWoFunction, true));

      
      var rcnRulFuncCode = model?.Code;
      stringBuilder.Append(GetFunctionCodeDropDownHtml(functions, rcnRulFuncCode, propertyPrefix, isWoFunction));
      stringBuilder.Append(Helper.ValidationMessage(rcnRuleFuncCodePropName, new { @class = "has-error help-block" }));
      
      foreach (RcnRuleFunc rcnRuleFunc in functions)
      {
        var funcId = rcnRuleFunc.Code;
        // The selected function shows the model's parameters with their current values; every
        // other function shows the registry's parameter definitions.
        IList<RcnRuleFuncParam> functionParams = !isWoFunction && string.CompareOrdinal(rcnRulFuncCode, funcId) == 0 ? model.Params : rcnRuleFunc.Params;
        if (functionParams != null && functionParams.Count != 0)
        {
          // Code match is ordinal and case-sensitive here, while the dropdown selects
          // case-insensitively.
          bool toHide = isWoFunction || string.CompareOrdinal(rcnRulFuncCode, funcId) != 0;
          TagBuilder paramsTable = new TagBuilder("table");
          paramsTable.AddCssClass("rcn-rule-func");
          paramsTable.MergeAttribute("for", rcnRuleFuncCodePropName);
          paramsTable.MergeAttribute("rcn-rule-func-code", rcnRuleFunc.Code);
          if (toHide)
            paramsTable.AddCssClass("hidden");
          if (functionParams.Count == 0)
          {
            paramsTable.InnerHtml = string.Empty;
          }
          else
          {
            var paramsHtml = PooledLargeStringBuilder.Get(1024);
            for (int index = 0; index < functionParams.Count; ++index)
            {
              TagBuilder paramRow = new TagBuilder("tr");
              RcnRuleFuncParam funcParam = functionParams[index];
              // Hashed parameters become a hidden input whose value is a single space, so the
              // parameter's own value is not written to the page.
              if (funcParam.PType == RcnRuleFuncParamType.HashedString)
              {
                TagBuilder hiddenCell = new TagBuilder("td")
                {
                  InnerHtml = Helper
                    .Hidden(
                      string.Format(Cult.Inv(), propertyPrefix + PARAM_VALUE_PROP_NAME, index.ToStringInvariant()),
                      " ",
                      new Dictionary<string, object> {{"rcn-rule-func", rcnRuleFunc.Code}}).ToHtmlString()
                    .GetHtmlWithOldNameAttibute(false, "")
                };

                paramRow.InnerHtml = hiddenCell.ToString();
              }
              else
              {
                // The index keeps each input bound to the same position in the Params list, e.g.
                // the third parameter posts as Params[2].Value.
                paramRow.InnerHtml = GetParameterHtml(funcId, funcParam,
                  string.Format(Cult.Inv(), funcParamPropName, index.ToStringInvariant()), index, toHide);
              }

              paramsHtml.Append(paramRow);
            }

            paramsTable.InnerHtml = PooledLargeStringBuilder.GetStringAndRelease(paramsHtml);
          }

          stringBuilder.Append(paramsTable);
        }
      }
      containerTag.InnerHtml = PooledLargeStringBuilder.GetStringAndRelease(stringBuilder);
      return new MvcHtmlString(containerTag.ToString());
    }

    /// <summary>
    /// The first, empty item lets the required-field rule fail when no function is picked.
    /// </summary>
    private string GetFunctionCodeDropDownHtml(List<RcnRuleFunc> functions, string rcnRulFuncCode, string propertyPrefix, bool isWoFunction)
    {
      var htmlAttributes = Helper.CreateHtmlAttributes("listBox customDataSource" + (isWoFunction ? " disabled" : string.Empty), "class");
      // Selects the client data source for criterion functions or for filter functions.
      htmlAttributes.Add("data-ddl-data-source", IsCriterion ? "rcnRuleCriterionFunctions" : "rcnRuleFilterFunctions");

      List<SelectListItem> selectListItemList = new List<SelectListItem>() { new SelectListItem() { Text = string.Empty, Value = string.Empty } };
      foreach (var rcnRuleFunc in functions)
      {
        var funcCode = rcnRuleFunc.Code;
        // No item is marked selected when the model is null, so the empty item stays current.
        bool isSelected = !isWoFunction && string.Equals(rcnRulFuncCode, funcCode, StringComparison.OrdinalIgnoreCase);
        selectListItemList.Add(new SelectListItem()
        {
          Text = rcnRuleFunc.Name,
          Value = funcCode,
          Selected = isSelected
        });
      }
      // The error text is built by substituting the Function label and the entity name into the
      // shared not-empty message.
      Helper.AddRequiredAttributes(htmlAttributes, MiroLin.BL.SR.ErrorFieldNotNullNotEmpty.Replace("[PropertyName]", SR.Function).Replace("[EntityName]", this.EntityNameString));
      return this.Helper.DropDownList(propertyPrefix + "Code", selectListItemList, htmlAttributes).ToHtmlString().GetHtmlWithOldNameAttibute(!isWoFunction, "");
    }

    /// <summary>
    /// Wraps the input from GetFuncParamHtml in a row with a label cell and a value cell that also
    /// holds the validation message.
    /// </summary>
    private string GetParameterHtml(string funcId, RcnRuleFuncParam p, string propertyName, int index, bool isToHide)
    {
      TagBuilder label = new TagBuilder("label");
      label.Attributes.Add("for", propertyName);
      label.Attributes.Add("rcn-rule-func", funcId);
      label.SetInnerText(p.Name);

      TagBuilder row = new TagBuilder("tr");
      TagBuilder labelCell = new TagBuilder("td")
      {
        InnerHtml = label.ToString()
      };
      TagBuilder valueCell = new TagBuilder("td");
      valueCell.AddCssClass("rcn-rule-func-param");
      // With no model, the validation key is the unprefixed "Params[i].Value"; otherwise it is the
      // full prefixed name.
      string valueHtml = this.GetFuncParamHtml(funcId, p, propertyName, index, isToHide) + Helper.ValidationMessage((this.Helper.ViewData.Model == null ? string.Format(Cult.Inv(), PARAM_VALUE_PROP_NAME, index.ToStringInvariant()) : propertyName), new
      {
        @class = "has-error help-block"
      })?.ToString();
      valueCell.InnerHtml = valueHtml;
      row.InnerHtml = labelCell.ToString() + valueCell.ToString();
      return row.ToString();
    }

    private string GetFuncParamHtml(string funcId, RcnRuleFuncParam p, string propertyName, int index, bool isToHide)
    {
      Type type = p.Type;
      string cssClassSuffix = p.IsCriterion.GetValueOrDefault() ? " criterionPossible" : string.Empty;
      // A blank prefix is used as is, so a null prefix concatenates as empty; "Rule" becomes
      // "Rule.".
      string prefix = string.IsNullOrWhiteSpace(this.HtmlFieldPrefix) ? this.HtmlFieldPrefix : this.HtmlFieldPrefix + ".";
      bool useCriterion = p.IsCriterion.GetValueOrDefault();
      if (useCriterion)
        cssClassSuffix += " useCriterion";
      string html;
      string propertyNameString = string.Format(Cult.Inv(), prefix + PARAM_VALUE_PROP_NAME, index.ToStringInvariant());
      string paramTypeAttribute;
      if (type == typeof(string))
      {
        // Strings and chars go through the helper with the prefixed name, while bool, integer,
        // DateTime and other types receive the full propertyName directly.
        html = this.Helper.StringTemplate(propertyNameString, type == typeof(string) ? p.Value : string.Empty, this.CreateRcnRuleFuncParasHtmlAttributes(funcId, SIMPLE_TEXT_CLASS + cssClassSuffix, p.Name));
      }
      else if (type == typeof(char))
      {
        IDictionary<string, object> htmlAttributes = this.CreateRcnRuleFuncParasHtmlAttributes(funcId, SIMPLE_TEXT_CLASS + cssClassSuffix, p.Name);
        // Chars are limited to one character through client-side max-length validation.
        htmlAttributes.Add("data-val-maxlength-max", 1);
        htmlAttributes.Add("data-val-maxlength", MiroLin.BL.SR.ErrorMaxLength.Replace("[PropertyName]", p.Name).Replace("{Max}", "1"));
        html = this.Helper.StringTemplate(propertyNameString, type == typeof(char) ? p.Value : string.Empty, htmlAttributes);
      }
      else if (type == typeof(bool))
      {
        // A null value renders as false.
        html = BooleanBuilder.GetHtml(propertyName, (bool) (p.Value ?? false), true).ToString();
      }
      else if (type == typeof(bool?))
      {
        // A null value is turned into false before the call, so the nullable editor never receives
        // a null.
        html = BooleanBuilder.GetNullableHtml(propertyName, new bool?((bool) (p.Value ?? false)), true).ToString();
      }
      else if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(int?) || type == typeof(short?) || type == typeof(long?))
      {
        // All integer widths share one long editor; a null value renders as 0.
        html = IntBuilder<long>.GetHtml(this.Helper, new long?(Convert.ToInt64(p.Value ?? 0)), propertyName, this.CreateVDwithRcnRuleFuncParasHtmlAttributes(funcId, propertyName, "form-control " + cssClassSuffix, p.Name)).ToString();
      }
      else if (type.BaseType == typeof(Enum))
      {
        IList<SelectListItem> enumList = PropertyHelper.GetEnumList(type);
        if (p.Value != null)
        {
          string val = p.Value.ToString();
          // Matches the stored value to an enum item case-insensitively under the invariant
          // culture; no match leaves nothing selected.
          SelectListItem selectListItem = enumList.FirstOrDefault<SelectListItem>(i => string.Compare(i.Value, val, true, System.Globalization.CultureInfo.InvariantCulture) == 0);
          if (selectListItem != null)
            selectListItem.Selected = true;
        }
        html = this.Helper.DropDownList(propertyNameString, enumList, this.CreateRcnRuleFuncParasHtmlAttributes(funcId, "listBox list-box state editor field" + cssClassSuffix, p.Name)).ToHtmlString();
      }
      else if (type == typeof(DateTime))
      {
        // Both operands are always evaluated; a criterion date, or a missing one, is overwritten
        // on the parameter object with the current user's today.
        if (p.Value == null | useCriterion)
          p.Value = BL.Localization.DateTimeHelper.CurrentUserToday;
        
        string fieldPrefix = this.HtmlFieldPrefix;
        // Cleared so CreateVDwithRcnRuleFuncParasHtmlAttributes gives the partial an empty
        // TemplateInfo prefix; the finally block restores it even if rendering throws.
        this.HtmlFieldPrefix = string.Empty;
        try
        {
          html = this.Helper.Partial(PropertiesLayoutBuilder.MODEL_VIEW_PATHS[false] + "/" + type.Name, p.Value ?? type.GetDefault(), this.CreateVDwithRcnRuleFuncParasHtmlAttributes(funcId, propertyName, cssClassSuffix, p.Name)).ToString();
        }
        finally
        {
          this.HtmlFieldPrefix = fieldPrefix;
        }
        
      }
      else
      {
        // Any other type is rendered by the partial view named after the type, with the type's
        // default when the value is null.
        html = this.Helper.Partial(PropertiesLayoutBuilder.MODEL_VIEW_PATHS[false] + "/" + type.Name, p.Value ?? type.GetDefault(), this.CreateVDwithRcnRuleFuncParasHtmlAttributes(funcId, propertyName, "form-control " + cssClassSuffix, p.Name)).ToString();
      }
      // First use of a type keeps its plain name; later uses get a count suffix, e.g. String,
      // String_1, String_2 across the whole instance.
      string typeName = type.Name;
      if (this.Types.Contains(typeName))
        typeName = typeName + "_" + this.Types.Count<string>(t => string.CompareOrdinal(t, typeName) == 0).ToStringInvariant();
      this.Types.Add(type.Name);
      // Only criterion parameters carry a data-param-type attribute with their type name.
      paramTypeAttribute = p.IsCriterion.GetValueOrDefault() ? "data-param-type=\"" + p.Type.Name + "\"" : string.Empty;
      return html.GetHtmlWithOldNameAttibute(!isToHide, paramTypeAttribute).GetHtmlWithReplacedId(typeName);
    }

    /// <summary>
    /// Adds required-field validation that names the entity together with the Function label.
    /// </summary>
    private IDictionary<string, object> CreateRcnRuleFuncParasHtmlAttributes(string funcId, string classText, string propertyNameString)
    {
      Dictionary<string, object> attributes = new Dictionary<string, object>()
      {
        {
          "rcn-rule-func",
          funcId
        }
      };
      Helper.AddRequiredAttributes(attributes, MiroLin.BL.SR.ErrorFieldNotNullNotEmpty
        .Replace("[PropertyName]", propertyNameString)
        .Replace("[EntityName]", this.EntityNameString + " " + SR.Function));

      if (!string.IsNullOrWhiteSpace(classText))
        attributes.Add("class", classText);
      // With no "htmlAttributes" in view data, the plain dictionary is returned unmerged.
      object viewDataAttributes = this.Helper.ViewData["htmlAttributes"];
      if (viewDataAttributes == null)
        return attributes;
      IDictionary<string, object> viewDataAttributesDictionary = viewDataAttributes as IDictionary<string, object>;
      // View-data attributes are copied first and this builder's attributes are added on top.
      // A "class" or "rcn-rule-func" already present in view data is replaced by this builder's value.
      RouteValueDictionary mergedAttributes = new RouteValueDictionary(viewDataAttributesDictionary != null ? new RouteValueDictionary(viewDataAttributesDictionary) : HtmlHelper.AnonymousObjectToHtmlAttributes(viewDataAttributes));
      foreach (KeyValuePair<string, object> attribute in attributes)
        mergedAttributes[attribute.Key] = attribute.Value;
      return mergedAttributes;
    }

    /// <summary>
    /// Builds a fresh view-data dictionary for builders and partials, carrying the current prefix
    /// and the merged attributes plus an explicit name.
    /// </summary>
    private ViewDataDictionary CreateVDwithRcnRuleFuncParasHtmlAttributes(string funcId, string propertyName, string additionalClass, string propertyNameString)
    {
      var viewData = new ViewDataDictionary {TemplateInfo = {HtmlFieldPrefix = this.HtmlFieldPrefix ?? string.Empty}};
      var htmlAttributes = this.CreateRcnRuleFuncParasHtmlAttributes(funcId, additionalClass, propertyNameString);
      htmlAttributes.Add("name", propertyName);
      viewData.Add("htmlAttributes", htmlAttributes);
      return viewData;
    }
  }
}
