/*
 * Extension methods that turn lookup models, enum types and attribute bags into HTML or JSON for
 * MVC views, plus string helpers that rewrite the name and id attributes in rendered markup.
 * SingleSelectLookup fills in a lookup model's selected value and text from its entity when none
 * is set, renders the "_SingleSelectLookupPartial" view and appends any hidden fields.
 * CreateHtmlAttributes and MergeHtmlAttributes let templates add a class to the attributes a
 * caller passed in through ViewData, and StringTemplate uses them to build text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Reconciliation;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.HtmlExtensions
{
	using JetBrains.Annotations;
	using Newtonsoft.Json;
	using System.Web.Mvc;
	using System.Web.Mvc.Html;
	using System.Web.Routing;

	/// <summary>
	///   Provides extensions to an  Html Helper.
	/// </summary>
	public static class HtmlHelperExtender
	{
		/// <summary>
		///   Extends the Html Helper. Renders a hidden field required by a combo box as well. In addition, provides a special cshtml template for <see cref="AllTypesEntityLookupDataAnnotationsConfigurator{TEntityLookupViewModel}" />
		///   property descriptors. <see cref="SingleSelectLookupModel" />
		/// </summary>
		/// <param name="helper">The helper.</param>
		/// <param name="lookupModel">The lookup model.</param>
		/// <param name="viewData">The view data.</param>
		/// <returns>An <see cref="MvcHtmlString" /> with the results.</returns>
		/// <exception cref="ArgumentNullException">helper or lookupModel is null</exception>
		public static MvcHtmlString SingleSelectLookup(this HtmlHelper helper, SingleSelectLookupModel lookupModel, ViewDataDictionary viewData = null)
		{
			if (helper == null) throw new ArgumentNullException(nameof(helper));
			if (lookupModel == null) throw new ArgumentNullException(nameof(lookupModel));
			string hiddenFieldsHtml = string.Empty;
			// A copy is made when view data is passed, so the partial receives a dictionary
			// distinct from the caller's; otherwise the helper's own ViewData is used directly.
			var viewDataDictionary = viewData == null ? helper.ViewData : new ViewDataDictionary(viewData);
			// The selected value and text are computed only when no value is set yet; a preset
			// SelectedValue skips this block and leaves hiddenFieldsHtml empty.
			if (string.IsNullOrEmpty(lookupModel.SelectedValue))
			{
				var entity = lookupModel.EntityModel;
				Type entityType = null;
				// An entity that is not an IEntity<> is treated as a raw key: it is converted to
				// the first generic argument of the root entity type's base type and then loaded
				// through the repository.
				if (entity != null && !TypeExts.IsSubclassOfGeneric(typeof(IEntity<>), entity.GetType()))
				{
					entityType = lookupModel.PropertyType;
					var rootEntityType = entityType.GetRootEntityType().BaseType.GetGenericArguments()[0];
					entity = RepositoryHelper.Get(entityType, Convert.ChangeType(entity, rootEntityType));

					Attribute attribute;
					// A LookupSetCustomValueAttribute replaces the loaded entity with a property,
					// found by name, of the view model's master entity; this applies only when the
					// model implements IEntityWithExtenders.
					if (lookupModel.Attributes.TryGetValue(nameof(LookupSetCustomValueAttribute), out attribute))
					{
						var vm = viewDataDictionary.Model as IEntityWithExtenders;
						if (vm != null)
						{
							var setValueAttribute = attribute as LookupSetCustomValueAttribute;
							if (setValueAttribute != null)
							{
								var masterEntity = vm.MasterEntity;
								entity = masterEntity.GetType().GetPropertyOrRaise(setValueAttribute.PropertyPath.PropertyName).GetValue(masterEntity);
							}
						}
					}
				}

				string displayText = string.Empty;
				string value = string.Empty;
				object[] propertyValues = null;
				Attribute att;
				lookupModel.Attributes.TryGetValue(nameof(LookupPropertyDisplayTextAttribute), out att);
				var lookupPropertyDisplayTextAttribute = att as LookupPropertyDisplayTextAttribute;
				// This branch handles a missing display-text attribute or a null entity; the else
				// branch needs both to read sub-property values and build the text.
				if (lookupPropertyDisplayTextAttribute == null || entity == null)
				{
					if (lookupPropertyDisplayTextAttribute != null)
					{
						// With no entity, each sub-path still gets an empty string, so the hidden
						// fields are rendered with the same count as for a loaded entity.
						propertyValues = new object[lookupPropertyDisplayTextAttribute.SubPropertyPaths.Length];
						for (var i = 0; i < propertyValues.Length; i++)
						{
							propertyValues[i] = string.Empty;
						}
					}
					// A record neither string-keyed nor a list record (a ticket template, a parent flow) has its id as value.
					if (entity != null && !PropertyHelper.TryGetIdTextAndValueByEntity(entity, out displayText, out value))
					{
						value = PropertyHelper.GetIdBy(entity.GetType(), entity);
					}
				}
				else
				{
					propertyValues = lookupPropertyDisplayTextAttribute.GetPropertyValues(entity);
					// entityType is non-null only when the entity was loaded from a raw key, so
					// the declared property type is used for the id lookup in that case.
					value = PropertyHelper.GetIdBy(entityType ?? entity.GetType(), entity);
					displayText = lookupPropertyDisplayTextAttribute.GetEntityDisplayTextFor(entity, propertyValues);
				}

				if (propertyValues != null && lookupPropertyDisplayTextAttribute != null)
				{
					hiddenFieldsHtml = lookupPropertyDisplayTextAttribute.GetHiddenFieldsHtml(propertyValues);
				}

				// Fallbacks: an empty value or display text becomes the entity's ToString, or an
				// empty string when the entity is null.
				if (string.IsNullOrEmpty(value))
				{
					value = entity?.ToString() ?? string.Empty;
				}
				if (string.IsNullOrEmpty(displayText))
				{
					displayText = entity?.ToString() ?? string.Empty;
				}
				lookupModel.SelectedValue = value;
				lookupModel.SelectedText = displayText;
			}
			// The hidden fields are appended after the partial's markup, not inside it.
			var htmlString = helper.Partial("_SingleSelectLookupPartial", lookupModel, viewDataDictionary).ToHtmlString() + hiddenFieldsHtml;
			return new MvcHtmlString(htmlString);
		}

		/// <summary>
		///   Generates Reconciliation Rule Function according to the <see cref="RcnRule.MappingType" /> and
		///   <see cref="ExtentedEnum{TEnumEntity}" />
		/// </summary>
		/// <param name="helper">The helper.</param>
		/// <param name="isForEdit">Set to <c>true</c> if for edit mode.</param>
		/// <returns>Mapping rule html.</returns>
		public static MvcHtmlString RcnRuleFunction(this HtmlHelper helper, bool isForEdit)
		{
			return new RcnRuleFunctionBuilder(helper, isForEdit).ToHtml();
		}

		/// <summary>
		/// Moves the first name attribute's value into a data-old-name attribute. With withName
		/// false, the name attribute is dropped. Example: &lt;input name="x" value="1"&gt; gives
		/// &lt;input  data-old-name="x" value="1"&gt;. With withName true, it gives &lt;input
		/// name="x" data-old-name="x" value="1"&gt;.
		/// </summary>
		public static string GetHtmlWithOldNameAttibute(this string html, bool withName = false, string additionalAttributes = "")
		{
			if (html == null) throw new ArgumentNullException(nameof(html));

			int nameAttributeLength = "name=\"".Length;
			int indexOfNameAttribute = html.IndexOf("name=\"",StringComparison.Ordinal);
			if (indexOfNameAttribute < 0)
				return html;

			int startIndex = indexOfNameAttribute + nameAttributeLength;

			// nameValue is the text from just after name=" up to the next quote.
			string nameValue = html.Remove(0, startIndex);
			int closingQuotationMarkIndex = nameValue.IndexOf('"');
			nameValue = nameValue.Substring(0, closingQuotationMarkIndex);

			// This index points one past the closing quote, at 15 for the example above.
			int indexOfClosingQuotationMark = startIndex + closingQuotationMarkIndex + 1;
			int restIndex = indexOfClosingQuotationMark < html.Length && char.IsWhiteSpace(html[indexOfClosingQuotationMark]) ? indexOfClosingQuotationMark + 1 : indexOfClosingQuotationMark;


			// Non-blank extra attributes get a leading space; null or blank ones are inserted as
			// they are, and a null adds nothing to the concatenation.
			additionalAttributes = string.IsNullOrWhiteSpace(additionalAttributes) ? additionalAttributes : " " + additionalAttributes;
			if (!withName)
			{
				// restIndex skips the character right after the closing quote only when it is
				// whitespace, because a space is already added after data-old-name.
				return html.Substring(0, indexOfNameAttribute) + additionalAttributes + " data-old-name=\"" + nameValue + "\" " + html.Substring(restIndex);
			}
			return html.Substring(0, indexOfClosingQuotationMark) + additionalAttributes + " data-old-name=\"" + nameValue + "\" " + html.Substring(restIndex);

		}


		/// <summary>
		/// The id value is taken from the first id attribute. Replace then changes every occurrence
		/// of that text in the html. Example: id="a" with type "t" turns each "a" into "a_t".
		/// </summary>
		public static string GetHtmlWithReplacedId(this string html, string type)
		{
			if (html == null) throw new ArgumentNullException(nameof(html));

			int indexOfIdAttribute = html.IndexOf("id=\"", StringComparison.Ordinal);
			if (indexOfIdAttribute < 0)
				return html;

			int idAttributeLength = "id=\"".Length;

			int startIndex = indexOfIdAttribute + idAttributeLength;

			int finalQuotemark = html.IndexOf('"', startIndex);

			int length = finalQuotemark - startIndex;

			string idValue = html.Substring(startIndex, length);

			return html.Replace(idValue, idValue + "_" + type);
		}

		/// <summary>
		/// Reads the "htmlAttributes" entry a caller put in ViewData and adds className to it;
		/// without that entry, a new dictionary holding only className is returned.
		/// </summary>
		internal static IDictionary<string, object> CreateHtmlAttributes(this HtmlHelper html, string className, string attributeName = "class")
		{
			var htmlAttributesObject = html.ViewContext.ViewData["htmlAttributes"];
			if (htmlAttributesObject != null)
			{
				return MergeHtmlAttributes(htmlAttributesObject, className, attributeName);
			}

			return new Dictionary<string, object> { { attributeName, className } };
		}

		internal static IDictionary<string, object> MergeHtmlAttributes(object htmlAttributesObject, string className, string attributeName = "class")
		{
			RouteValueDictionary htmlAttributes;
			// A dictionary input is copied into a new RouteValueDictionary. Any other object has
			// its properties read by MVC, which turns underscores in property names into hyphens.
			if (htmlAttributesObject is IDictionary<string, object> original)
				htmlAttributes = new RouteValueDictionary(original);
			else
				htmlAttributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributesObject);

			if (htmlAttributes.TryGetValue(attributeName, out var result))
			{
				// The class is appended after a space, so "a" plus "b" gives "a b". A null
				// existing value gives " b".
				result = result?.ToString() + " " + className;
				htmlAttributes[attributeName] = result;
			}
			else
			{
				htmlAttributes.Add(attributeName, className);
			}

			return htmlAttributes;
		}

		/// <summary>
		/// Succeeds only when the key exists and its value is of type T. A stored null fails the
		/// type test and returns false with value set to default.
		/// </summary>
		public static bool TryGetValue<[CanBeNull] T>([NotNull] this IDictionary<string, object> collection, 
			[NotNull] string key,
			out T value)
		{
			if (collection == null) throw new ArgumentNullException(nameof(collection));

			if (collection.TryGetValue(key, out var obj) && obj is T t)
			{
				value = t;
				return true;
			}

			value = default(T);
			return false;
		}

		/// <summary>
		/// Renders a text box with the standard classes, merged into any classes passed through
		/// ViewData.
		/// </summary>
		public static string StringTemplate(this HtmlHelper html, string propertyName, object value, bool isToHide)
		{
			if (html == null) throw new ArgumentNullException(nameof(html));

			// "hidden" is appended as a separate class after "form-control".
			return html.TextBox(propertyName, value, html.CreateHtmlAttributes("text-box single-line form-control" + (isToHide ? " hidden" : string.Empty), "class")).ToHtmlString();
		}

		/// <summary>
		/// Takes the attributes as given, with no merge with ViewData.
		/// </summary>
		public static string StringTemplate(this HtmlHelper html, string propertyName, object value, IDictionary<string, object> htmlAttributes)
		{
			return html.TextBox(propertyName, value, htmlAttributes).ToHtmlString();
		}


		/// <summary>
		/// Dictionary serialize
		/// </summary>
		/// <typeparam name="TEnum"></typeparam>
		/// <param name="html"></param>
		/// <returns></returns>
		public static MvcHtmlString EnumToString<TEnum>(this HtmlHelper html) where TEnum : struct, Enum
		{
			// Each enum value is read as an int and keyed by its name. For an enum { A = 1, B = 2
			// }, the JSON is {"A":1,"B":2}.
			var intArray =  Enum.GetValues(typeof(TEnum)).Cast<int>();

			var dictionary = intArray.ToDictionary(v => Enum.GetName(typeof(TEnum), v));
			var jsonStr = JsonConvert.SerializeObject(dictionary);
			return new MvcHtmlString(jsonStr);
		}
	}
}
