/*
 * Renders an integer property as a Kendo NumericTextBox, with Int32Builder and Int64Builder fixing
 * the element type. ToHtml converts the metadata's model to Nullable<T> and passes it to GetHtml.
 * The shorter GetHtml overloads fill in view data and editability and end in the five-argument
 * overload, which builds the widget. The box accepts whole numbers from zero up to T's maximum and
 * calls utils.markChanged on change; in read-only mode it is disabled and stretched to full width.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;
using MiroLin.Tools;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Web.Extenders;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
	public class Int32Builder:IntBuilder<Int32>
	{
		public Int32Builder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = true) 
			: base(helper, property, propertyName, isForEdit)
		{
		}
	}

	public class Int64Builder : IntBuilder<Int64>
	{
		public Int64Builder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = true)
			: base(helper, property, propertyName, isForEdit)
		{
		}
	}

	public class IntBuilder<T> where T: struct
	{
		private IntBuilder() { }

		public IntBuilder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = true)
		{
			Helper = helper;
			Metadata = property;
			Editable = isForEdit;
			PropertyName = propertyName;
		}

		HtmlHelper Helper { get; }

		ModelMetadata Metadata { get; }

		bool Editable { get; }

		string PropertyName { get; }

		/// <summary>
		/// Every branch passes a Nullable&lt;T&gt; to Kendo. A null nullable model is passed as
		/// null and shown as empty.
		/// </summary>
		public MvcHtmlString ToHtml()
		{
			Type modelType = Metadata.ModelType;
			object model = Metadata.Model;

			bool isNullableModelType =  modelType.IsGenericSubclassLike(typeof(Nullable<>));
			if (model == null && isNullableModelType)
			{
				// A null model of a nullable type gives an empty value, shown as an empty box.
				return GetHtml(Helper, new Nullable<T>(), PropertyName, Editable);
			}

			if (isNullableModelType && model.GetType().IsGenericSubclassLike(typeof(Nullable<>)))
					return GetHtml(Helper, (Nullable<T>)Convert.ChangeType(model, typeof(Nullable<T>)), PropertyName, Editable);

				// The model is converted to T and wrapped: for Int32Builder, a boxed short 5
				// becomes int 5 and then Nullable<int>(5). Convert.ChangeType throws
				// OverflowException for a value that doesn't fit, such as a long above
				// Int32.MaxValue.
				return GetHtml(Helper, new Nullable<T>((T)Convert.ChangeType(model, typeof(T))), PropertyName, Editable);
		}

		public static MvcHtmlString GetHtml(HtmlHelper helper, Nullable<T> value, string propertyName)
		{
			return GetHtml(helper, value, propertyName, null, true);
		}

		public static MvcHtmlString GetHtml(HtmlHelper helper, Nullable<T> value, string propertyName, ViewDataDictionary viewData)
		{
			return GetHtml(helper, value, propertyName, viewData, true);
		}

		public static MvcHtmlString GetHtml(HtmlHelper helper, Nullable<T> value, string propertyName, bool editable)
		{
			if (helper == null)
				throw new ArgumentNullException("helper");

			// Because the helper's own view data is passed, attributes are read from its
			// "htmlAttributes" entry rather than from GetHtmlAttributes.
			return GetHtml(helper, value, propertyName, helper.ViewData, editable);
		}

		public static MvcHtmlString GetHtml(HtmlHelper helper, Nullable<T> value, string propertyName, ViewDataDictionary viewData, bool editable)
		{
			if (helper == null)
				throw new ArgumentNullException("helper");

			Dictionary<string, object> htmlAttrs;
			// Without view data, attributes come from the helper. With view data, they come from a
			// "htmlAttributes" entry, used only if it is a Dictionary<string, object>; an
			// anonymous object gives null.
			if (viewData == null)
			{
				viewData = helper.ViewData;
				htmlAttrs = helper.GetHtmlAttributes() as Dictionary<string, object>;
			}
			else
			{
				htmlAttrs = (viewData.ContainsKey("htmlAttributes") ? viewData["htmlAttributes"] : null) as Dictionary<string, object>;
			}

			// Prefix "Order" and name "Qty" give "Order.Qty"; an empty prefix, or one equal to the
			// name, gives "Qty".
			var fullPropName = string.IsNullOrWhiteSpace(viewData.TemplateInfo.HtmlFieldPrefix) || viewData.TemplateInfo.HtmlFieldPrefix == propertyName
								? propertyName
								: viewData.TemplateInfo.HtmlFieldPrefix + "." + propertyName;
			
			var builder = helper.Kendo().NumericTextBox<T>()							
				.Name(fullPropName)
				.Min(new Nullable<T>(default(T)))
				.Max(new Nullable<T>(GetMaxValue()))
				.Decimals(0)
				.RestrictDecimals(true)
				.Value(value)
				.Format("n0")
				.Events(x => x.Change("utils.markChanged"));

			if (editable)
			{
				// Editable boxes take the attribute dictionary whole; the read-only path below
				// keeps only its "class" value.
				return htmlAttrs != null ? new MvcHtmlString(builder.HtmlAttributes(htmlAttrs).ToString()) : new MvcHtmlString(builder.ToString());
			}

			builder.Enable(false);

			var styleClasses = helper.GetAttributeFromHtmlAttributes("class", htmlAttrs);
			if (string.IsNullOrWhiteSpace(styleClasses)) {
				return new MvcHtmlString(builder.HtmlAttributes(new { style = "width:100%" }).ToString());
			}

			return new MvcHtmlString(builder.HtmlAttributes(new { style = "width:100%", @class = styleClasses }).ToString());
		}

		private static T GetMaxValue()
		{
			// Only these six integer types are handled, and any other T throws
			// NotSupportedException when the widget is built. The dynamic cast turns the constant
			// into T at runtime; for Int32 it gives 2147483647.
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Int16:
					return (dynamic)Int16.MaxValue;

				case TypeCode.Int32:
					return (dynamic)Int32.MaxValue;

				case TypeCode.Int64:
					return (dynamic)Int64.MaxValue;

				case TypeCode.UInt16:
					return (dynamic)UInt16.MaxValue;

				case TypeCode.UInt32:
					return (dynamic)UInt32.MaxValue;

				case TypeCode.UInt64:
					return (dynamic)UInt64.MaxValue;
			}

			throw new NotSupportedException();
		}
	}
}
