/*
 * Holds the filter and initialisation dependencies of one view-model property and turns them into
 * HTML data attributes for client-side script. Process stores the attribute instance itself in
 * ModelMetadata.AdditionalValues under KeyName, so rendering code can fetch it later and call
 * GetSerializedJson with the current ViewDataDictionary. GetSerializedJson walks Filters and
 * InitialisedProperties and resolves each referenced property to an element id through
 * GetPropertyTargetId. AddJQueryObject writes each entry as a JSON object. GetInitPropsArray
 * writes initialised properties recursively, so dependent initialisations nest as inner arrays.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;


namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public sealed class PropertyDependanciesAttribute : Attribute, IMetadataAttribute
	{
		public const string KeyName = "PropertyDependancies";
		/// <summary>
		/// Operator written for a filter when the caller gives none; the descriptor helpers also
		/// put it in place of blank operators.
		/// </summary>
		public const string DefaultOperator = "Equal";

		/// <summary>
		/// Each entry pairs the property serialized as subproperty with its filter settings. It is
		/// null when built by the initialisation-only constructor, which GetSerializedJson
		/// tolerates.
		/// </summary>
		public IList<(PropertyPathInfo FilteredProperty, PropertyFilter PropertyFilter)> Filters { get; }
		public IList<InitializePropertyInfo> InitialisedProperties { get; }

		public PropertyDependanciesAttribute(
			PropertyPathInfo subPropertyPath, 
			PropertyPathInfo targetPropertyPath, 
			string @operator = DefaultOperator,
			PropertyPathInfo sourceTextPropertyPath = null,
			bool inOrGroup = false,
            bool isNot = false)
		{
			// Both paths are required: the sub path feeds subproperty, and the target path goes to
			// GetPropertyTargetId, which rejects null.
			if (Equals(subPropertyPath, null)) { throw new ArgumentNullException(nameof(subPropertyPath)); }
			if (Equals(targetPropertyPath, null)) { throw new ArgumentNullException(nameof(targetPropertyPath)); }
			
			// The two branches differ only in whether DisplayTextPropertyPath is set; without a
			// source text path, no display-text entry is written for this filter.
			var pFilter = !Equals(sourceTextPropertyPath, null) 
				? new PropertyFilter()  {TargetPropertyPath = targetPropertyPath, Operator = @operator, InOrGroup = inOrGroup, IsNot = isNot, DisplayTextPropertyPath = sourceTextPropertyPath}
				: new PropertyFilter()  {TargetPropertyPath = targetPropertyPath, Operator = @operator, InOrGroup = inOrGroup, IsNot = isNot};

			Filters = new List<(PropertyPathInfo FilteredProperty, PropertyFilter PropertyFilter)>
			{
				(subPropertyPath, PropertyFilter: pFilter) 
			};
		}

		public PropertyDependanciesAttribute(
			IList<(PropertyPathInfo FilteredProperty, PropertyFilter PropertyFilter)> filters,
			IList<InitializePropertyInfo> initialisedProperties = null)
		{
			Filters = filters ?? throw new ArgumentNullException(nameof(filters));
			
			// May be null, in which case GetSerializedJson writes only data-filters.
			InitialisedProperties = initialisedProperties;
		}

		public PropertyDependanciesAttribute(IList<InitializePropertyInfo> initialisedProperties)
		{
			// Filters stays null here, so only data-init-properties is written.
			InitialisedProperties = initialisedProperties ?? throw new ArgumentNullException(nameof(initialisedProperties));
		}

		public void Process(ModelMetadata metadata)
		{
			if (metadata == null) { throw new ArgumentNullException(nameof(metadata)); }
			// Dictionary Add throws ArgumentException if KeyName is already present, so only one
			// such attribute can be processed per metadata instance.
			metadata.AdditionalValues.Add(KeyName, this);
		}

		/// <summary>
		/// Appends one JSON object built from a flat list of alternating keys and values, followed
		/// by ", ". Values are written raw, so callers quote strings themselves: keys a and b with
		/// values "x" (quoted by the caller) and 1 give {"a":"x","b":1},. Does nothing for a null
		/// builder, an empty list or an odd count.
		/// </summary>
		private static void AddJQueryObject(StringBuilder sb, IList<string> properties)
		{
			var propCount = properties.Count;

			if (sb == null || propCount == 0 || (propCount % 2 != 0)) { return; }

			sb.Append(" {");
			for (var i = 0; i < properties.Count; i++)
			{
				// properties[i++] reads the key and advances i, so properties[i] is its value;
				// with the loop increment, i moves two places per pass.
				sb.AppendFormat(Cult.Inv(), "\"{0}\":{1},", properties[i++], properties[i]);
			}
			// Drops the comma after the last pair before the object is closed.
			sb.Length--;
			sb.Append("}, ");
		}

		/// <summary>
		/// Builds the HTML id of the element bound to ppi, relative to the field being rendered
		/// (propertyName). A parent prefix taken from propertyName is joined with a dot to ppi's
		/// path from the root, passed with ppi.PropertyName to GetTargetPropertyId, and converted
		/// by GenerateIdFromName.
		/// </summary>
		public static string GetPropertyTargetId(ViewDataDictionary viewData, string propertyName, PropertyPathInfo ppi)
		{
			if (viewData == null) { throw new ArgumentNullException(nameof(viewData)); }
			if (propertyName == null) { throw new ArgumentNullException(nameof(propertyName)); }
			if (ppi is null) { throw new ArgumentNullException(nameof(ppi)); }

			// Example: propertyName "Order.Customer.Name" gives the prefix "Order.Customer"; a
			// name with no dot gives an empty prefix.
			var propertyFullParentIndex = propertyName.LastIndexOf('.');
			var viewModelParentPrefix = propertyName.Substring(0, propertyFullParentIndex < 0 ? 0 : propertyFullParentIndex);

			// When the prefix contains the extenders name of an EntityWithExtenders and ppi's root
			// is not itself an entity extender, the prefix becomes the entity name.
			if (viewModelParentPrefix.IndexOf(BasePropertyHelper.GetExtendersNameOfEntityWithExtenders(), StringComparison.InvariantCulture) >= 0
				&& !EntityExtenderHelperEx.IsEntityExtender(ppi.RootEntityType)) 
			{
				viewModelParentPrefix = BasePropertyHelper.GetEntityNameOfEntityWithExtenders();
			}
			else
			{
				var modelMetadata = viewData.ModelMetadata.GetPropertyMetadata(propertyName);

				// If the rendered property's container is not ppi's root type, or its metadata
				// name differs from the last segment of propertyName, the prefix taken from
				// propertyName is replaced.
				if (modelMetadata != null 
					&& (modelMetadata.ContainerType != ppi.RootEntityType
					   || (propertyFullParentIndex > 0 && string.CompareOrdinal(modelMetadata.PropertyName, propertyName.Substring(propertyFullParentIndex + 1)) != 0)))
				{
					// The replacement is the entity name for an EntityWithExtenders model. It is
					// the first segment of propertyName when the container is a component, or
					// empty if there is no dot. Otherwise it is empty.
					viewModelParentPrefix = viewData.ModelMetadata.ModelType.IsSubclassOfGeneric(typeof(EntityWithExtenders<,>))
						? BasePropertyHelper.GetEntityNameOfEntityWithExtenders()
						: modelMetadata.ContainerType.IsComponent() 
							? propertyName.Substring(0, Math.Max(0, propertyName.IndexOf('.'))) 
							: string.Empty;
				}
			}

			var realPathFromRoot = ppi.PropertyRealEntityPathFromRoot;

			// When the target's entity type derives from Cmp, PropertyPathFromRoot without its
			// last segment is used instead, e.g. "Address.Street" becomes "Address".
			if (ppi.PropertyEntityType.IsSubclassOf(typeof(Cmp)))
			{
				var pathFromRoot = ppi.PropertyPathFromRoot;
				var lastDotIndex = pathFromRoot.LastIndexOf('.');
				realPathFromRoot = pathFromRoot.Substring(0, lastDotIndex < 0 ? 0 : lastDotIndex);
			}

			// The dot is added only when both parts are non-empty, so "Order" and "" give "Order"
			// rather than "Order.".
			var dot = !string.IsNullOrEmpty(viewModelParentPrefix) && !string.IsNullOrEmpty(realPathFromRoot)
				? "."
				: string.Empty;

			var idPrefix = viewModelParentPrefix + dot + realPathFromRoot;

			// GenerateIdFromName turns the dotted name into id form, replacing dots with the
			// configured replacement, which is an underscore by default.
			return HtmlHelper.GenerateIdFromName(viewData.GetTargetPropertyId(idPrefix, ppi.PropertyName));
		}

		/// <summary>
		/// Returns data-filters="..." followed by  data-init-properties="...", leaving out each
		/// part that has no content. viewData["PropertyName"] must hold the rendered property's
		/// name as a string whenever a target path is set, because GetPropertyTargetId rejects
		/// null. Both JSON arrays are HTML-attribute encoded.
		/// </summary>
		public string GetSerializedJson(ViewDataDictionary viewData)
		{
			if (viewData == null) { throw new ArgumentNullException(nameof(viewData)); }

			var dataFilterDataAttribute = string.Empty;
			var dataDisplayTextAttribute = string.Empty;
			var sourcePropertyName = viewData["PropertyName"] as string;

			if (Filters?.Count > 0)
			{
				var addDataDisplayTextAttr = false;
				// idic collects display-text objects as an array opened with '[' that stays open;
				// it is closed later together with the initialised properties.
				var idic = PooledStringBuilder.Get(512).Append('[');
				try
				{
					var ic = PooledStringBuilder.Get(512).Append('[');

					foreach (var filter in Filters)
					{
						var filtered = filter.PropertyFilter;
						var hasDisplayTextFilter = !Equals(filtered.DisplayTextPropertyPath, null);

						var targetId = Equals(filtered.TargetPropertyPath, null)
							? string.Empty
							: GetPropertyTargetId(viewData, sourcePropertyName, filtered.TargetPropertyPath);

						// Fields rendered under an HTML field prefix get that prefix joined to the
						// id with an underscore.
						if (!string.IsNullOrWhiteSpace(viewData.TemplateInfo.HtmlFieldPrefix))
						{
							targetId = $"{viewData.TemplateInfo.HtmlFieldPrefix}_{targetId}";
						}

						// Alternating keys and values for AddJQueryObject. Every value is wrapped
						// in quotes here except subproperty, which is a one-element JSON array.
						var optsFilter = new List<string>()
						{
							"subproperty", "[\"" + filter.FilteredProperty.PropertyPathWithRoot.HtmlEncode() + "\"]",
							"targetid", "\"" + targetId + "\"",

							"independent", ("\"" + filtered.Independent.ToStringInvariant() + "\""),
							"inOrGroup", ("\"" + filtered.InOrGroup.ToStringInvariant() + "\""),
							"orGroupNumber", ("\"" + filtered.OrGroupNumber.ToStringInvariant() + "\""),
							"isNot", ("\"" + filtered.IsNot.ToStringInvariant() + "\""),

							"operator", "\"" + filtered.Operator + "\""
						};

						// Validation settings are written only when a validation property is set,
						// and its id is resolved the same way as the target's.
						if (filtered.ValidationProperty is not null)
						{
							optsFilter.AddRange(new[]
							{
								"validationProp", "\"" + GetPropertyTargetId(viewData, sourcePropertyName, filtered.ValidationProperty) + "\"",
								"validationVal", "\"" + filtered.ValidationValue + "\""
							});
						}
						AddJQueryObject(ic, optsFilter);

						if (hasDisplayTextFilter)
						{
							var optsDisplayText = new List<string>()
							{
								"targetid", "\"" + targetId + "\"",
								"target_id_filed_name", "\"" + filter.FilteredProperty.PropertyPath_AsFieldName + "\"",
								"target_text_filed_name", "\"" + filtered.DisplayTextPropertyPath.PropertyPath_AsFieldName + "\""
							};

							// The template is written without quotes, so DisplayTextTemplate must
							// already be a JSON value, as the descriptor overloads produce.
							if (!string.IsNullOrEmpty(filtered.DisplayTextTemplate))
							{
								optsDisplayText.AddRange(new[]
								{
									"target_text_template", filtered.DisplayTextTemplate
								});
							}

							AddJQueryObject(idic, optsDisplayText);

							addDataDisplayTextAttr = true;
						}
					}

					// Every filter appends one object, so with at least one filter this removes
					// the final ", " before the array is closed.
					ic.Length -= 2;
					ic.Append(']');

					dataFilterDataAttribute = "data-filters = \"" + HttpUtility.HtmlAttributeEncode(ic.GetStringAndRelease()) + "\"";

					if (addDataDisplayTextAttr)
					{
						// Left open with a trailing ", "; the closing step below trims it and adds
						// ']'.
						dataDisplayTextAttribute = idic.ToString();
					}
				}
				finally
				{
					PooledStringBuilder.Free(idic);
				}
			}

			if (InitialisedProperties?.Count > 0)
			{
				var initArray = GetInitPropsArray(InitialisedProperties, viewData);
				// If no display-text object opened the array, the initialised objects need their
				// own opening bracket.
				if (string.IsNullOrWhiteSpace(dataDisplayTextAttribute) && !string.IsNullOrEmpty(initArray))
				{
					dataDisplayTextAttribute = "[";
				}

				dataDisplayTextAttribute += initArray;
			}

			if (!string.IsNullOrWhiteSpace(dataDisplayTextAttribute))
			{
				// Example: "[ {a},  {b}, " is trimmed to "[ {a},  {b}" and closed with ']'. The
				// attribute's leading space separates it from data-filters.
				dataDisplayTextAttribute = dataDisplayTextAttribute.TrimEnd(',', ' ') + "]";
				dataDisplayTextAttribute = " data-init-properties = \"" + HttpUtility.HtmlAttributeEncode(dataDisplayTextAttribute) + "\"";
			}
			
			return dataFilterDataAttribute + dataDisplayTextAttribute;
		}

		/// <summary>
		/// Returns the objects for the given initialised properties as " {...}, " fragments without
		/// brackets, which the caller adds. Each entry's TargetProperty, SourceIdProperty and
		/// SourceTextProperty must be non-null.
		/// </summary>
		private string GetInitPropsArray(IList<InitializePropertyInfo> initializePropertyInfos, ViewDataDictionary viewData)
		{
			var targetsArray = PooledStringBuilder.Get(512);

			foreach (var initProperty in initializePropertyInfos)
			{
				var optsTargets = new List<string>()
				{
					"targetid", "\"" + GetPropertyTargetId(viewData, viewData["PropertyName"] as string, initProperty.TargetProperty) + "\"",
					"target_id_filed_name", "\"" + initProperty.SourceIdProperty.PropertyPath_AsFieldName + "\"",
					"target_text_filed_name", "\"" + initProperty.SourceTextProperty.PropertyPath_AsFieldName + "\""
				};

				if (initProperty.HighPriority != null)
				{
					optsTargets.AddRange(new[]
					{
						"high_priority", "\"" + initProperty.HighPriority.Value.ToStringInvariant() + "\"",
					});
				}

				// For mismatched types, the target's assembly-qualified entity type name is
				// written as mismatching_target_type.
				if (initProperty.MismatchingTypes)
				{
					optsTargets.AddRange(new[]
					{
						"mismatching_target_type", "\"" + initProperty.TargetProperty.PropertyEntityType.AssemblyQualifiedName + "\"",
					});
				}

				// Dependent entries recurse, and their fragments are trimmed and wrapped in
				// brackets to form a nested array.
				if (initProperty.DependentInitProps?.Count > 0)
				{
					optsTargets.AddRange(new[]
					{
						"dependent_init", "[" + GetInitPropsArray(initProperty.DependentInitProps, viewData)?.TrimEnd(',', ' ') + "]",
					});
				}

				AddJQueryObject(targetsArray, optsTargets);
			}

			return targetsArray.GetStringAndRelease();
		}
	}
}
