using System;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web
{
	public static class ViewDataExtensions
	{
		/// <summary>
		/// The first attribute of type TAttribute on the property of the view's model (as the component model, and so the
		/// view-model configuration, describes it); with inherit, also on the property's type. Null when there is none.
		/// </summary>
		public static TAttribute GetModelAttribute<TAttribute>(this ViewDataDictionary viewData, string propertyName, bool inherit = true) where TAttribute : class
		{
			if (viewData == null) throw new ArgumentNullException(nameof(viewData));
			// The name may be a path from the model (a card's fields are named from its root: "Entity.Groups", "Extenders[0].Value.X"),
			// or a template's own field (its prefix, as _CashGridRows names it): the property its metadata describes.
			var metadata = string.IsNullOrEmpty(propertyName) ? null
				: propertyName == viewData.TemplateInfo.HtmlFieldPrefix ? viewData.ModelMetadata : ModelMetadata.FromStringExpression(propertyName, viewData);
			// An extender's field ("Extenders[1].Value.X": the extenders are keyed by type, which the view data's path does not index) by the card's metadata.
			if (metadata?.ContainerType == null && !string.IsNullOrEmpty(propertyName))
				metadata = viewData.ModelMetadata.GetPropertyMetadata(propertyName, true);
			var property = metadata?.ContainerType == null ? null : TypeDescriptor.GetProperties(metadata.ContainerType).Find(metadata.PropertyName, true);
			if (property == null) return null;
			return property.Attributes.OfType<TAttribute>().FirstOrDefault()
				?? (inherit ? TypeDescriptor.GetAttributes(property.PropertyType).OfType<TAttribute>().FirstOrDefault() : null);
		}

		/// <summary>The field name of a property at the given path from the root model (or beside the current field when the path is empty).</summary>
		public static string GetTargetPropertyId(this ViewDataDictionary viewData, string pathFromRoot, string propertyName)
		{
			if (viewData == null) throw new ArgumentNullException(nameof(viewData));
			return string.IsNullOrEmpty(pathFromRoot) ? viewData.TemplateInfo.GetFullHtmlFieldName(propertyName) : pathFromRoot.TrimEnd('.') + "." + propertyName;
		}

		public static void AddCardScript(this ViewDataDictionary viewData, string name) => JavascriptHelper.AddCardScript(viewData, name);
		public static void AddGridScript(this ViewDataDictionary viewData, string name) => JavascriptHelper.AddGridScript(viewData, name);
		public static void AddCustomCardScript(this ViewDataDictionary viewData, string key, string script) => JavascriptHelper.AddCustomCardScript(viewData, key, script);
		public static void AddCustomGridScript(this ViewDataDictionary viewData, string key, string script) => JavascriptHelper.AddCustomGridScript(viewData, key, script);
	}
}
