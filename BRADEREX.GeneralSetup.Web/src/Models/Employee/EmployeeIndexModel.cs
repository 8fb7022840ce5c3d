/*
 * Configures the read-only employee grid: the columns, sorting and quick filters of the main and
 * lookup views, and how a 64-bit "Thumb" property is shown as a photo cell instead of a plain
 * value. IsPictureProperty is the one test that moves the client template, server template, id
 * field and header attributes onto the photo path. For other properties, the client template, id
 * field and header fall through to the base implementation. Photo image URLs come from the row's
 * details link, with "/Details/" swapped for "/LoadPicture?picId=".
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
	public class EmployeeIndexModel : BaseReadOnlyModel<EmployeeVM, int>
	{
		/// <summary>
		/// This name, together with an Int64 type, marks a column as a picture. It is compared
		/// ordinally, so the case must match exactly.
		/// </summary>
		private readonly string _possiblePictureName = "Thumb";

		public EmployeeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix: entityPathSuffix, contextDependentFilters: contextDependentFilters)
		{ }

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<EmployeeFileConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			FillDefPredefinedSettingsView(parametersView, CalcFieldsConfig);
		}

		/// <summary>
		/// Static and internal, this takes the calc-field config as a parameter instead of reading
		/// the instance property. The config must be an EmployeeFileConfig, or the cast below
		/// throws InvalidCastException.
		/// </summary>
		internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null) { throw new ArgumentNullException(nameof(parametersView)); }

			var cfg = (EmployeeFileConfig)calcFieldsConfig;

			parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Code);

			parametersView.AddCalcColumn(cfg, b => b.FullPersonName);

			parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Position.Code);
			parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.UserLogin.Code);
            parametersView.AddCalcColumn(cfg, b => b.Photo);

            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Code, OrderDirection.Asc);
		}

		protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
		{
			if (parametersView == null) { throw new ArgumentNullException(nameof(parametersView)); }

			// Unlike the main view, this uses "as", so a config of another type leaves cfg null
			// instead of throwing. The lookup view also leaves out the Photo column.
			var cfg = CalcFieldsConfig as EmployeeFileConfig;

			parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Code);
			parametersView.AddCalcColumn(cfg, b => b.FullPersonName);

            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Position.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.UserLogin.Code);

            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Code, OrderDirection.Asc);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) { throw new ArgumentNullException(nameof(parametersFilter)); }

			parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Code);
			parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Contact.Person.First);
			parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Contact.Person.Last);
			parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Employee, int>(entity => entity.Position.Code);
		}

		private bool IsPictureProperty(PropertyPathInfo propertyPath)
		{
			// Both the type and the name must match: an Int64 property named "Thumb" counts as a
			// picture, but an Int32 "Thumb" or an Int64 "ThumbId" does not.
			return (propertyPath.PropertyType == typeof(Int64) && string.CompareOrdinal(propertyPath.PropertyName, _possiblePictureName) == 0);
		}

		protected override string GetGridColumnClientTemplate(string linkToEntity, string content,
			PropertyPathInfo propertyPathInfo, string linkDataAttr, ViewColumnModifier modifier, Type propertyType)
		{
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));

			if (!IsPictureProperty(propertyPathInfo))
			{
				return base.GetGridColumnClientTemplate(linkToEntity, content, propertyPathInfo, linkDataAttr, modifier, propertyType);
			}

			// With no link the content stays empty, so the span gets no image and no card-link
			// class.
			var contentValue = string.Empty;
			if (string.IsNullOrWhiteSpace(linkToEntity))
			{
				linkToEntity = string.Empty;
			}
			else
			{
				// Example: the link "/Employee/Details/5" becomes the image source
				// "/Employee/LoadPicture?picId=5".
				contentValue = string.Format(Cult.Inv(), "<div class='cell-photo'><img class='cell-photo' src='{0}' /></div>", linkToEntity.Replace("/Details/", "/LoadPicture?picId="));
			}
			// In the card link, "_" plus the property name is replaced by "_Id" (for example
			// "x_Thumb" becomes "x_Id"), while the image source above keeps the original link.
			var html = string.Format(Cult.Inv(), "<span {3} {2}data-card-link='{0}'>{1}</span>",
				linkToEntity.Replace("_" + propertyPathInfo.PropertyName, "_Id"),
				contentValue,
				string.IsNullOrWhiteSpace(linkToEntity) ? string.Empty : "class='card-link' ",
				linkDataAttr);

			return html;
		}

		protected override string GetRealEntityIdProperty(PropertyPathInfo propertyPathInfo)
		{
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));
			// For a picture column, the column's own field supplies the id, so the link
			// placeholder is filled from the picture value itself.
			return (IsPictureProperty(propertyPathInfo)) ? propertyPathInfo.PropertyPath_AsFieldName : base.GetRealEntityIdProperty(propertyPathInfo);
		}

		protected override string GetColumnServerTemplate(object template, PropertyPathInfo propertyPathInfo, Type propType)
		{
			if (template == null) throw new ArgumentNullException(nameof(template));
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));
			var columnField = propertyPathInfo.PropertyPath_AsFieldName;
			// Returns an empty string when the row object has no public field for this column,
			// before any value is read.
			if (template.GetType().GetField(columnField) == null) return string.Empty;
			var idField = GetRealEntityIdProperty(propertyPathInfo);

			// A path built from EntityType alone names the field whose "#=field#" placeholder is
			// also replaced in the link below.
			var pkPropertyPathInfo = new PropertyPathInfo(EntityType);
			var pkField = pkPropertyPathInfo.PropertyPath_AsFieldName;

			var propValue = TypeReflection.GetFieldOrRaise(template.GetType(), columnField).GetValue(template);
			// The id and key fields are optional: if a field is missing, its value is null, and
			// that null is what gets formatted into the placeholder.
			var idValue = template.GetType().GetField(idField)?.GetValue(template);
			var pkValue = template.GetType().GetField(pkField)?.GetValue(template);
			var link = GetColumnLink(propertyPathInfo);
			var linkToEntity = link.LinkToEntity;
			var linkDataAttr = link.LinkDataAttr;
			var dataBoolAttr = BaseGridModel.GetHTMLDataBoolAttribute(propertyPathInfo.PropertyType, propValue as string);
			var contentValue = string.Empty;
			var isPictureField = IsPictureProperty(propertyPathInfo);
			// A picture value whose text is "0" produces no img tag, so the span is left empty.
			if (isPictureField && propValue.ToString() != "0") contentValue = string.Format(Cult.Inv(), "<div class='cell-photo'><img class='cell-photo' src='{0}' /></div>", linkToEntity.Replace("/Details/", "/LoadPicture?picId="));

			// "#=field#" placeholders in the link are replaced with the server-formatted id and
			// key values. A non-picture cell shows its formatted value, unless a data-bool
			// attribute was produced, in which case the text is left empty.
			string html = string.Format(Cult.Inv(), "<span {2}{4} {3}data-card-link='{0}'>{1}</span>",
				linkToEntity.Replace("#=" + idField + "#", FormatGridValueServer(idValue, propertyPathInfo))
					.Replace("#=" + pkField + "#", FormatGridValueServer(pkValue, pkPropertyPathInfo)),
				isPictureField ? contentValue : (!String.IsNullOrEmpty(dataBoolAttr) ? string.Empty : FormatGridValueServer(propValue, propertyPathInfo)),
				dataBoolAttr,
				string.IsNullOrEmpty(linkToEntity) ? string.Empty : "class='card-link' ",
				linkDataAttr);

			return html;
		}

		protected override Dictionary<string, object> GetHeaderHtmlAttributes(PropertyPathInfo propertyPathInfo, AggregateFunction aggregate,
			string caption, Type propertyType = null, bool splitAmountFormattedColumn = false, bool localize = true)
		{
			if (propertyPathInfo is null) throw new ArgumentNullException(nameof(propertyPathInfo));

			string localizedName;
			// The caption is localized for the Employee type when localize is true; otherwise the
			// given caption is used as it is. It is computed before the picture check, although
			// only the picture branch uses it.
			localizedName = (localize) ? LocalizationHelper.GetColumnCaption(typeof(BRADEREX.GeneralSetup.BL.Employee), propertyPathInfo, out var _, aggregate, caption) : caption;
			var pInfo = propertyPathInfo.ToString();
			var jsType = GetFilterValueType(propertyPathInfo, null);

			if (IsPictureProperty(propertyPathInfo))
			{
				// Picture headers get the fixed class col-header-photo plus title, pinfo and
				// jstype, instead of the base header attributes.
				return new Dictionary<string, object>()
				{
					{ "title", localizedName },
					{ "class", "col-header-photo" },
					{ "pinfo", pInfo },
					{ "jstype", jsType }
				};
			}

			return base.GetHeaderHtmlAttributes(propertyPathInfo, aggregate, caption, propertyType, splitAmountFormattedColumn, localize);
		}
	}
}
