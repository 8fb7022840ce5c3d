/*
 * Renders the right-hand value editor of a reconciliation rule filter, with one input for each
 * distinct scalar property type found in the root type's entity tree. Each input sits in its own
 * span, and only the span for the current value's type is left visible. Settings come from a
 * dictionary stored in ViewData under TEMPLATE_NAME. It holds the property name and, optionally, a
 * FilterV under FUNC_VALUE_KEY whose element type and right-hand value then replace the view
 * model's metadata. ToHtml computes the model once and calls GetElementHtml for each type.
 * GetElementHtml picks a text box, drop-down, boolean builder or partial view and restores the
 * shared field prefix afterwards.
 */
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Web.Extenders;

namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	public class RcnRuleBaseFilterValueBuilder
	{
		public const string TEMPLATE_NAME = "rcnRuleFilterValue";

		public const string FUNC_VALUE_KEY = "FuncValueKey";

		private Dictionary<string, object> _additionalValues;

		private string _propertyName;

		private bool? _hasFilterValue;

		private FilterV _filterValue;

		private Type _modelType;

		/// <summary>
		/// Null when ViewData has no TEMPLATE_NAME entry or that entry is not a
		/// Dictionary&lt;string, object&gt;; a null result is not cached, so each read checks
		/// ViewData again.
		/// </summary>
		protected Dictionary<string, object> AdditionalValues
		{
			get
			{
				if (_additionalValues != null)
				{
					return _additionalValues;
				}
				if (Helper.ViewData.ContainsKey(TEMPLATE_NAME))
				{
					_additionalValues = Helper.ViewData[TEMPLATE_NAME] as Dictionary<string, object>;
				}
				return _additionalValues;
			}
		}

		/// <summary>
		/// Read from the TEMPLATE_NAME key inside the dictionary that ViewData holds under
		/// TEMPLATE_NAME; only a non-blank value is cached, so a null or blank name is looked up
		/// again on each read.
		/// </summary>
		protected string PropertyName
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(_propertyName))
				{
					return _propertyName;
				}
				if (!Helper.ViewData.ContainsKey(TEMPLATE_NAME))
				{
					return _propertyName;
				}
				if (AdditionalValues?.ContainsKey(TEMPLATE_NAME) ?? false)
				{
					_propertyName = AdditionalValues[TEMPLATE_NAME] as string;
				}
				return _propertyName;
			}
		}

		/// <summary>
		/// False whenever no ViewData dictionary exists; otherwise whether that dictionary contains
		/// FUNC_VALUE_KEY, computed once and then cached.
		/// </summary>
		protected bool HasFilterValue
		{
			get
			{
				if (AdditionalValues == null)
				{
					_hasFilterValue = false;
					return false;
				}
				if (!_hasFilterValue.HasValue)
				{
					_hasFilterValue = AdditionalValues.ContainsKey(FUNC_VALUE_KEY);
				}
				return _hasFilterValue.Value;
			}
		}

		/// <summary>
		/// Precondition: read only when HasFilterValue is true, because it indexes AdditionalValues
		/// directly and throws when FUNC_VALUE_KEY is absent; an entry that is not a FilterV yields
		/// null and is not cached.
		/// </summary>
		protected FilterV FilterValue
		{
			get { return _filterValue ?? (_filterValue = AdditionalValues[FUNC_VALUE_KEY] as FilterV); }
		}

		/// <summary>
		/// The type each rendered input is compared against: the filter element's type when a
		/// FilterV is present, otherwise the view model's type; a null element type is not cached.
		/// </summary>
		protected Type ModelType
		{
			get
			{
				return _modelType ?? (_modelType = HasFilterValue ? SimpleRuleElementsHelper.GetElementType(FilterValue) : Helper.ViewData.ModelMetadata.ModelType);
			}
		}

		public HtmlHelper Helper { get; protected set; }

		public bool Editable { get; protected set; }

		public string RootType { get; protected set; }

		/// <summary>
		/// Only rootType is validated, and a blank value throws here; helper is used unchecked
		/// later by the lazy properties.
		/// </summary>
		public RcnRuleBaseFilterValueBuilder(HtmlHelper helper, string rootType, bool isForEdit)
		{
			if (string.IsNullOrWhiteSpace(rootType))
			{
				throw new ArgumentNullException("rootType");
			}
			Helper = helper;
			Editable = isForEdit;
			RootType = rootType;
		}

		/// <summary>
		/// Without a FilterV the value is the PropertyName property of the view model, read through
		/// its metadata; with one it is the filter's right-hand value converted to the element
		/// type.
		/// </summary>
		protected object GetModel()
		{
			if (!HasFilterValue)
			{
				return Helper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName, false).Model;
			}
			return SimpleRuleElementsHelper.GetFilterValue(FilterValue);
		}

		/// <summary>
		/// Only the input whose type equals ModelType is filled with model, so every other type
		/// starts with an empty or default value. Each result then passes through
		/// GetHtmlWithOldNameAttibute and gets its id replaced using the type name.
		/// </summary>
		protected string GetElementHtml(Type type, object model)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			string typeName = type.Name;
			bool isModelType = type == ModelType;
			ViewDataDictionary viewData = Helper.ViewData;
			var prefix = viewData.TemplateInfo.HtmlFieldPrefix;
			// With a field prefix the name is left empty, so MVC uses the prefix alone as the full
			// field name; without a prefix the property name is used.
			string name = string.IsNullOrWhiteSpace(prefix) ? PropertyName : string.Empty;
			if (type == typeof(string) || type == typeof(Guid))
			{
				var m = HtmlHelper.AnonymousObjectToHtmlAttributes(new { @class = "text-box single-line form-control" });
				ViewHelper.AddRequiredAttributes(Helper, m, SR.FilterRightHandValueIsMandatory);
				return ((HtmlString)Helper.TextBox(name, isModelType ? (model ?? string.Empty) : string.Empty, m)).ToHtmlString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}

			if (type == typeof(char))
			{
				// Char adds its attributes to a fresh ViewData, so they do not remain for later inputs
				// rendered from the shared one.
				ViewDataDictionary charAttributes = new ViewDataDictionary();
				ViewHelper.AddRequiredAttributes(Helper, charAttributes, SR.FilterRightHandValueIsMandatory);
				charAttributes.Add("data-val-maxlength-max", 1);
				charAttributes.Add("data-val-maxlength",
					MiroLin.BL.SR.ErrorMaxLength.
						Replace("[PropertyName]", SR.FilterRightHandValue).
						Replace("{Max}", 1.ToStringInvariant())
				);
				return ((HtmlString)Helper.TextBox(name, isModelType ? (model ?? string.Empty) : string.Empty, charAttributes)).ToHtmlString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}

			if (type == typeof(bool?))
			{
				return BooleanBuilder.GetNullableHtml(PropertyName, isModelType ? (bool?)model : null).ToString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}

			if (type == typeof(bool))
			{
				return BooleanBuilder.GetHtml(PropertyName, isModelType && (bool)(model ?? false)).ToString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}

			// Covers System.Enum itself and concrete enum types. The list item whose Value
			// ordinally equals the model's ToString text is pre-selected, and none is selected
			// when no item matches.
			if (type == typeof(Enum) || type.BaseType == typeof(Enum))
			{
				var md = HtmlHelper.AnonymousObjectToHtmlAttributes(new { @class = "listBox list-box state editor field" });
				ViewHelper.AddRequiredAttributes(Helper, md, SR.FilterRightHandValueIsMandatory);
				var enumList = PropertyHelper.GetEnumList(type);
				if (model != null && isModelType)
				{
					var selectedItem = enumList.FirstOrDefault(i => string.CompareOrdinal(i.Value, model.ToString()) == 0);
					if (selectedItem != null)
					{
						selectedItem.Selected = true;
					}
				}

				return ((HtmlString)Helper.DropDownList(name, enumList, md)).ToHtmlString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}

			// The prefix is set to PropertyName for the remaining branches. The finally block
			// restores the caller's prefix, so later calls sharing this ViewData, including the
			// next type in ToHtml, do not inherit it.
			viewData.TemplateInfo.HtmlFieldPrefix = PropertyName;

			try
			{
				if (type == typeof(int) || type == typeof(short) || type == typeof(long) ||
						type == typeof(int?) || type == typeof(short?) || type == typeof(long?))
				{
					// Nullable integers get an explicit id suffix such as Int32_Nullable, since
					// type.Name is Nullable`1 for all three.
					if (type == typeof(int?))
					{
						typeName = "Int32_Nullable";
					}
					else if (type == typeof(short?))
					{
						typeName = "Int16_Nullable";
					}
					else if (type == typeof(long?))
					{
						typeName = "Int64_Nullable";
					}

					ViewHelper.AddRequiredAttributes(Helper, viewData, SR.FilterRightHandValueIsMandatory);

					// The model is unboxed by trying int?, then short?, then long?, and a
					// mismatched cast gives null. For example, a boxed long 7 fails the first two
					// and yields 7, while a null model or a non-model type yields 0 from the int
					// branch.
					long? val = (((isModelType ? model : 0) ?? 0) as int?) ??
						(((isModelType ? model : (short)0) ?? (short)0) as short?) ??
						(((isModelType ? model : 0L) ?? 0L) as long?);
					return ((object)IntBuilder<long>.GetHtml(Helper, val, PropertyName)).ToString().
						GetHtmlWithOldNameAttibute(isModelType).
						GetHtmlWithReplacedId(typeName);
				}

				if (type.IsNullableValueType())
				{
					typeName = Nullable.GetUnderlyingType(type).Name;
					// Nullable value types get their own ViewData for the prefix and required
					// attributes. The partial is chosen by the underlying type name: decimal?
					// renders the Decimal view from the folder keyed by !Editable and gets the id
					// suffix Decimal_Nullable.
					ViewDataDictionary v = new ViewDataDictionary
					{
						TemplateInfo = { HtmlFieldPrefix = PropertyName }
					};
					ViewHelper.AddRequiredAttributes(Helper, v, SR.FilterRightHandValueIsMandatory);
					return ((object)Helper.Partial(PropertiesLayoutBuilder.MODEL_VIEW_PATHS[!Editable] +
						"/" + typeName, isModelType ? (model ?? type.GetDefault()) : type.GetDefault(), v)).ToString().
						GetHtmlWithOldNameAttibute(isModelType).
						GetHtmlWithReplacedId(typeName + "_Nullable");
				}

				// Remaining types render the partial named after type.Name with the shared
				// ViewData; for DateTime a data-val-date message is added to it first.
				if (type == typeof(DateTime))
				{
					viewData.Add("data-val-date", MiroLin.BL.SR.WrongFormatDate);
				}
				ViewHelper.AddRequiredAttributes(Helper, viewData, SR.FilterRightHandValueIsMandatory);
				return ((object)Helper.Partial(PropertiesLayoutBuilder.MODEL_VIEW_PATHS[!Editable] + "/" +
					typeName, isModelType ? (model ?? type.GetDefault()) : type.GetDefault(), viewData)).ToString().
					GetHtmlWithOldNameAttibute(isModelType).
					GetHtmlWithReplacedId(typeName);
			}
			finally
			{
				viewData.TemplateInfo.HtmlFieldPrefix = prefix;
			}
		}

		/// <summary>
		/// Returns empty markup when Type.GetType cannot resolve RootType or its entity tree has no
		/// items. Only value types and string are rendered, each distinct type once, in the order
		/// it is first met, even when it appears under several tree keys.
		/// </summary>
		public MvcHtmlString ToHtml()
		{
			Type type = Type.GetType(RootType, false);
			if (type == null)
			{
				return new MvcHtmlString(String.Empty);
			}
			var elements = EntityTreeBuilder.GetEntityTreeListItemsCached(type);
			if (elements.Count == 0)
			{
				return new MvcHtmlString(String.Empty);
			}
			List<Type> alreadyAddedTypes = new List<Type>();
			var sb = PooledLargeStringBuilder.Get(1024);
			object model = GetModel();
			foreach (KeyValuePair<string, List<EntityTreeItem>> kvp in elements)
			{
				foreach (EntityTreeItem item in kvp.Value)
				{
					var itemType = item.Type;
					if (itemType == null)
					{
						continue;
					}
					if (itemType != typeof(string) && !itemType.IsValueType)
					{
						continue;
					}
					if (alreadyAddedTypes.Contains(itemType))
					{
						continue;
					}
					// Every span is emitted, but each one whose type differs from ModelType
					// carries the hidden class. The for, for-underlying-type and for-type-category
					// attributes name its type, its underlying type for nullables, and its type
					// category.
					TagBuilder tagBuilder = new TagBuilder("span");
					if (itemType != ModelType)
					{
						tagBuilder.AddCssClass("hidden");
					}
					tagBuilder.MergeAttribute("for", itemType.Name);
					tagBuilder.MergeAttribute("for-underlying-type", Nullable.GetUnderlyingType(itemType)?.Name ?? string.Empty);
					tagBuilder.MergeAttribute("for-type-category", itemType.GetFunctionValueType());
					// The validation message is rendered for PropertyName, then its
					// data-valmsg-for value is rewritten to PropertyName, so every span's message
					// targets the bare property name.
					tagBuilder.InnerHtml = GetElementHtml(itemType, model) + GetHtmlWithCorrectName(Helper.ValidationMessage(PropertyName, new { @class = "has-error help-block" }).ToString(), PropertyName);
					sb.Append(tagBuilder.ToString());
					alreadyAddedTypes.Add(itemType);
				}
			}
			alreadyAddedTypes.Clear();
			return new MvcHtmlString(sb.GetStringAndRelease());
		}

		/// <summary>
		/// Finds the first data-valmsg-for value and replaces every occurrence of that text
		/// anywhere in html with newName, not only inside the attribute. For example,
		/// data-valmsg-for="F.Value" with newName Value turns each F.Value into Value. Html without
		/// the attribute comes back unchanged.
		/// </summary>
		protected static string GetHtmlWithCorrectName(string html, string newName)
		{
			if (html == null)
			{
				throw new ArgumentNullException("html");
			}
			int index = html.IndexOf("data-valmsg-for=\"", StringComparison.Ordinal);
			if (index < 0)
			{
				return html;
			}
			string attributePart = html.Remove(0, index + "data-valmsg-for=\"".Length);
			int quoteIndex = attributePart.IndexOf('"');
			attributePart = attributePart.Substring(0, quoteIndex);
			return html.Replace(attributePart, newName);
		}
	}
}
