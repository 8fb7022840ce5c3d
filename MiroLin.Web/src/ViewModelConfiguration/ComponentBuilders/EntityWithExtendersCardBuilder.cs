/*
 * Builds a tabbed entity card whose tabs are, in order, the base entity tabs, one tab per extender
 * found in the view model's extender dictionary, and a final user-defined-fields tab when that
 * collection has items. Extender tabs share one ExtendersLayout, which is retargeted to each
 * extender's indexed property path before that tab's card builder is made. Each tab's content
 * pairs a usage checkbox, picked from the ExtenderBuilder delegates, with the extender's card.
 * Metadata lookups and the extender property name are cached in fields on first successful read.
 * ExtendersAreAlwaysExist, set through ToHtml, stops extenders from being shown as removable.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

using System.Web.Mvc;

using MiroLin.BL;
using System.Collections;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Tech.BL.UDF;
using MiroLin.BL.UDF;
using MiroLin.Web.Binders;
using MiroLin.BL.Localization;
using ExtenderConfig = MiroLin.BL.EntityConfiguration.Attributes.OptionalExtenderAttribute;


namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
	public class EntityWithExtendersCardBuilder<TBuilder> : EntityTabbedCardBuilder<TBuilder> { //наследуемся от вкладочного построителя
		
		//кеширование метаданных свойств модели представления, соответсующих вкладкам
		private ModelMetadata _mEntityMetadata; 
		private ModelMetadata _mUdFsMetadata;

		//имя свойства модели с расширителями
		private string _mExtendersListPropertyName;

		// Layout расширителей
		private ILayoutBuilder ExtendersLayout { get; }

		public bool ExtendersAreAlwaysExist { get; set; }

		/// <summary>
		/// The HTML helper and edit mode are taken from the properties layout builder; the null
		/// check runs only after the base constructor has already received those values.
		/// </summary>
		public EntityWithExtendersCardBuilder(
			IPropertiesLayoutBuilder propertiesLayoutBuilder,
			AddTabs<TBuilder> addTabAction,
			GetTabsHtml<TBuilder> getTabsHtml,
			ILayoutBuilder extendersLayout = null
		) : base(
			propertiesLayoutBuilder?.HtmlHelper,
			addTabAction,
			getTabsHtml,
			isForEdit: propertiesLayoutBuilder?.Editable ?? false
		) {
			PropertiesLayoutBuilder = propertiesLayoutBuilder ?? throw new ArgumentNullException(nameof(propertiesLayoutBuilder));
			ExtendersLayout = InitializeLayoutBuilder(extendersLayout);
		}

		public EntityWithExtendersCardBuilder(
			HtmlHelper helper,
			AddTabs<TBuilder> addTabAction,
			GetTabsHtml<TBuilder> getTabsHtml,
			bool isForEdit = false,
			ILayoutBuilder extendersLayout = null)
			: base(helper, addTabAction, getTabsHtml, isForEdit) {
			if (helper is null) {
				throw new ArgumentNullException(nameof(helper));
			}

			ExtendersLayout = InitializeLayoutBuilder(extendersLayout);
		}
		/// <summary>
		/// A layout passed in is changed in place so it shares this card's helper and edit mode;
		/// with no layout, a GeneralLayoutBuilder is created with the same two values.
		/// </summary>
		private ILayoutBuilder InitializeLayoutBuilder(ILayoutBuilder builder) {
			if (builder is null) {
				return new GeneralLayoutBuilder(HtmlHelper, Editable);
			}

			builder.HtmlHelper = HtmlHelper;
			builder.Editable = Editable;

			return builder;
		}

		protected override ModelMetadata EntityMetadata {
			get {
				// Ordinal match on the view-model property named "Entity"; a null result is not
				// cached, so the search repeats on each read until it succeeds.
				return _mEntityMetadata ??= HtmlHelper.ViewData.ModelMetadata.Properties.FirstOrDefault(p => string.CompareOrdinal(p.PropertyName, "Entity") == 0);
			}
		}

		private ModelMetadata UDFsMetadata {
			get {
				return _mUdFsMetadata ??= HtmlHelper.ViewData.ModelMetadata.Properties.FirstOrDefault(p => string.CompareOrdinal(p.PropertyName, EntityUDFHelper.GetUDFsPropName()) == 0);
			}
		}

		/// <summary>
		/// Resolved once from the helper and then reused; a null result is fetched again on the
		/// next read.
		/// </summary>
		private string ExtendersPropertyName {
			get {
				_mExtendersListPropertyName = _mExtendersListPropertyName ?? BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();
				return _mExtendersListPropertyName;
			}
		}
		/// <summary>
		/// Reads the extender dictionary from the view model by reflection. The shared empty
		/// dictionary is returned when no property name is configured or the model type has no such
		/// property, but null comes back when the value is null or is not an IDictionary; the
		/// caller handles both.
		/// </summary>
		private IDictionary GetExtenders() {
			if(string.IsNullOrWhiteSpace(ExtendersPropertyName)) { 
				return EntityWithExtendersCardBuilderHlp._noExtenderts;
			}

			ModelMetadata containerMetadata = HtmlHelper.ViewData.ModelMetadata;
			PropertyInfo extendersProperty = containerMetadata.ModelType.GetProperty(ExtendersPropertyName);
			return extendersProperty != null
				? extendersProperty.GetValue(containerMetadata.Model) as IDictionary
				: EntityWithExtendersCardBuilderHlp._noExtenderts;
		}

		/// <summary>
		/// Returns false with a blank TabInfo when the UDF metadata is missing, its model is null,
		/// or the collection is empty. Otherwise the tab takes its name and class from a Page built
		/// on the UDF property name, and its HTML is produced only when the tab content is
		/// rendered.
		/// </summary>
		private bool TryGetUDFsTabInfo(out TabInfo tab) {
			var page = new PageInfo {
				Name = EntityUDFHelper.GetUDFsPropName(),
				Property = UDFsMetadata
			};

			if(page.Property?.Model?.MakeTypedEnumerable().IsNullOrEmpty() ?? true) {
				tab = new TabInfo();
				return false;
			}

			ModelMetadata udfsMetadata = page.Property;
			var ownerPage = new Page(() => udfsMetadata.PropertyName, 0);
			tab = new TabInfo {
				Name = ownerPage.Name,
				Content = _ => GetUDFsHtml(),
				Class = ownerPage.Class
			};
			return true;
		}

		private static string FuncExec(Func<object, object> f, object o) => f == null ? string.Empty : ((MvcHtmlString)f(o)).ToString();
		private static string FuncExec(Func<object, bool, object> f, object o, bool isForBatch) => f == null ? string.Empty : ((MvcHtmlString)f(o, isForBatch)).ToString();

		/// <summary>
		/// The list handed to the checkbox delegate holds [0] the extender id, [1] the entity
		/// caption and [2] the tab caption. In batch mode, marked by the
		/// "changeByBatchIndentifiers" view-data key, item 0 is the full ".Id" property name and
		/// the delegate gets isForBatch true. Otherwise a random "Extender_" name is used, so every
		/// render gets a new id. The card builder receives only item 0.
		/// </summary>
		private MvcHtmlString ConcatFuncResults(Func<object, bool, object> f1, Func<object, object> f2, string tabCaption, string entityCaption, string fullExtenderPropertyName) {
			var list = new List<string>();
			var isParentModel = HtmlHelper.ViewData.ContainsKey("changeByBatchIndentifiers");
			if(isParentModel) {
				list.Add(fullExtenderPropertyName);
			} else {
				list.Add("Extender_" + Math.Abs(Guid.NewGuid().GetHashCode()).ToStringInvariant());
			}

			list.Add(entityCaption);
			list.Add(tabCaption);
			return new MvcHtmlString(
				FuncExec(f1, list, isParentModel) + FuncExec(f2, list[0])
			);
		}
		/// <summary>
		/// Works out the owner entity type from the first UDF item's own generic arguments, or else
		/// its base type's. The id type comes from the owner's IEntity&lt;&gt; interface, matched
		/// by name. These build a closed UDFsCardBuilder, created by reflection with this card's
		/// helper, edit mode, items and layout builder.
		/// </summary>
		private MvcHtmlString GetUDFsHtml() {
			var udfModels = UDFsMetadata.Model as IEnumerable;
			var udfModel = udfModels.Cast<IEntityUDF>().FirstOrDefault();
			if(udfModel is null) {
				return new MvcHtmlString(string.Empty);
			}

			var modelType = udfModel.GetType();
			var modelParams = modelType.GetGenericArguments();
			var ownerType = modelParams.Length > 0 ? modelParams[0] : modelType.BaseType.GetGenericArguments()[0];
			Type udfDefType = typeof(UDFDef);
			Type udfIdType = typeof(UdfId<,>).MakeGenericType(udfDefType, ownerType);
			Type idType = ownerType
				.GetInterfaces()
				.First(i => i.IsGenericType && i.Name == typeof(IEntity<>).Name)
				.GetGenericArguments()[0];
			Type udfType = typeof(UDFsCardBuilder<,,,>).MakeGenericType(udfIdType, udfDefType, ownerType, idType);

			var cardBuilder = Activator.CreateInstance(
				udfType,
				HtmlHelper,
				Editable,
				udfModels,
				PropertiesLayoutBuilder
			) as IComponentBuilder;
			return cardBuilder.ToHtml();
		}

		/// <summary>
		/// Fills any null extender entry with a new repository template so its card has fields to
		/// render. In read mode, or when the extender is marked read-only, such a filled entry is
		/// reset to null and gets no tab.
		/// </summary>
		private IReadOnlyCollection<TabInfo> GetExtendersTabsInfo() {
			var extenders = GetExtenders();
			// Keys that are not Type are skipped, and types marked with the optional extender
			// attribute or of a licence module the licence does not enable get no tab here.
			if (extenders == null || extenders.Count == 0) {
				return Array.Empty<TabInfo>();
			}

			var result = new List<TabInfo>();

			int i = 0;
			var types = extenders.Keys.OfType<Type>().ToList();
			// Example: with property name P, the first two kept types get P[0].Value and
			// P[1].Value, and id paths P[0].Value.Id and P[1].Value.Id. The index also advances
			// for extenders later dropped in read mode, so it matches their position among the
			// filtered types.
			string templateName = ExtendersPropertyName + "[{0}].Value";
			foreach (Type t in types) {
				if (TypeReflection.GetCustomAttribute<ExtenderConfig>(t) != null || new Tech.BL.Licenses.SXALicense().IsDisabledEntity(t))
					continue;

				bool empty = extenders[t] == null;

				if (empty) {
					var repo = RepositoryHelper.GetRepositoryByType(t);
					extenders[t] = repo.CreateNewTemplate();
				}
				
				string currentPropertyName = string.Format(Cult.Inv(), templateName, i++);
				ExtendersLayout.ForPropertyName = currentPropertyName; //' Устанавливаем Layout'у имя свойства-расширителя, для которого он формирует html-код.
				var fullExtenderProprtyName = currentPropertyName + ".Id";
				var currentExtenderIdPropertyMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(fullExtenderProprtyName);
				// The optional controller info read here controls the read-only check and the
				// fallback caption.
				currentExtenderIdPropertyMetadata.AdditionalValues.TryGetValue("AdditionalControllerInfo", out object additionalControllerInfo);
				var additionalInfo = (BaseAdditionalControllerInfo)additionalControllerInfo;

				//Не отображаем null-ых расширителей в режиме чтения (Редактирования).
				if (!Editable || (additionalInfo?.IsReadOnly ?? false)) {
					if(empty) {
						extenders[t] = null;
						continue;
					}
				}

				// Caption fallback: a controller-info title, or the entity model type name when
				// that title is blank; with no controller info, the localized area name of the
				// extender type. An "ExtenderCaption" metadata value overrides either.
				string extenderEntityInUseCaption = additionalInfo != null ? 
					(string.IsNullOrWhiteSpace(additionalInfo.Title) ? EntityMetadata.ModelType.Name : additionalInfo.Title) 
					: ControllerTools.GetEntityAreaName(t)?.GetLocalizedAreaName();
					
				string extenderCaption = currentExtenderIdPropertyMetadata.GetAdditionalValueOrDefault("ExtenderCaption", extenderEntityInUseCaption);
				string entityCaption = EntityMetadata.ModelType.GetEntityCaption();
				// An interactive checkbox is used only when the card is editable, the extender is
				// not read-only and it may be removed; otherwise the disabled variant is used.
				// Each side chooses the unchecked form for a filled-in empty extender and the
				// checked form for an existing one.
				Func<object, bool, object> addButtonFunc = Editable && (additionalInfo == null || !additionalInfo.IsReadOnly) && IsExtenderRemovable(currentExtenderIdPropertyMetadata) ?
					(empty ? ExtenderBuilder.WithoutExtenderToHtmlFunc : ExtenderBuilder.WithExtenderToHtmlFunc) :
					(empty ? ExtenderBuilder.WithoutExtenderDisableCheckboxToHtmlFunc : ExtenderBuilder.WithExtenderDisableCheckboxToHtmlFunc);

				var cardBuilder = new EntityCardBuilder(ExtendersLayout, currentPropertyName);
				result.Add(new TabInfo {
					Name = extenderCaption,
					Content = _ => ConcatFuncResults(addButtonFunc, cardBuilder.ToHtml, extenderCaption, entityCaption, fullExtenderProprtyName),
					IsExtender = true
				});
			}

			return result;
		}

		/// <summary>
		/// False when extenders are forced to always exist or the extender's id property is marked
		/// mandatory.
		/// </summary>
		private bool IsExtenderRemovable(ModelMetadata extenderMetadata) => !ExtendersAreAlwaysExist && !ViewModelManagement.ConventionalAttributePropertyDescriptors.ExtenderMandatoryAttribute.IsMandatory(HtmlHelper, extenderMetadata);

		protected override IReadOnlyList<TabInfo> GetTabsInfo() {
			var result = new List<TabInfo>(base.GetTabsInfo());
			IReadOnlyCollection<TabInfo> extendersInfo = GetExtendersTabsInfo();
			if (extendersInfo.Count > 0) {
				result.AddRange(extendersInfo);
			}

			if (TryGetUDFsTabInfo(out TabInfo udfInfo)) {
				result.Add(udfInfo);
			}

			return result;
		}

		/// <summary>
		/// The flag is stored before base rendering so removability is decided with this call's
		/// value; it stays set afterwards.
		/// </summary>
		public MvcHtmlString ToHtml(string tabTitle = null, bool isDefault = false, bool extendersAreAlwaysExist = false) {
			ExtendersAreAlwaysExist = extendersAreAlwaysExist;

			return base.ToHtml(tabTitle, isDefault);
		}

		public EntityWithExtendersCardBuilder<TBuilder> ShowAsTable() {
			IsShowAsTable = true;
			return this;
		}

		public EntityWithExtendersCardBuilder<TBuilder> SetLableAlignment(HorizontalAlignment align) {
			LabelAlign = align;
			return this;
		}

		public EntityWithExtendersCardBuilder<TBuilder> SetDataAlignment(HorizontalAlignment align) {
			DataAlign = align;
			return this;
		}
	}
}
