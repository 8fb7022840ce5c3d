/*
 * Binds posted form values onto entity and view-model graphs on top of the MVC DefaultModelBinder.
 * BindModel is the entry point: it records the request's tag and extender types, lets the UDF
 * helper or the inserted-id shortcut answer first, runs the base binding under the suffixed
 * binder's lock, then re-adds stored rows that were not posted, checks strings for rejected HTML,
 * runs the suffixed pass, links extenders to their master and runs the deferred validation of the
 * root. BindProperty sends each property by its type to tree or multi-select, enum set, enum,
 * security-definition, table or default binding; table rows go through UpdateDetailCollection and
 * AddChildToCollection, and Owners gives each row the model that owns its table. The state of a
 * bind in progress sits in ThreadLocal fields that BindModel sets on entry and restores in its
 * finally block, and ClearOnEndRequest drops what is left when the request ends.
 */
namespace MiroLin.Web.Binders
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using System.Web;
	using System.Web.Mvc;
	using BL;
	using MiroLin.BL.NhibTune;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tools;
	using MiroLin.Web.Extenders;
	using MiroLin.Web.Request;
	using MiroLin.Web.ViewModelConfiguration.Metadata;
	using MiroLin.Web.ViewModels;
	using Tools;

	public class BaseConfigurableModelBinder : DefaultModelBinder
	{
		public const string CURRENT_PROPERTY_NAME = "CurrentPropertyName";
		// The bind in progress is kept per thread, as ComplexModelBindingContext is: the site binds every request with one binder (Global.asax).
		private readonly ThreadLocal<IDictionary<string, object>> _owners = new ThreadLocal<IDictionary<string, object>>();
		/// <summary>
		/// Created on first use by the SuffixedModelBinder property, with GetProperty and
		/// BindProperty as its callbacks; it is cleared when the outermost bind of the thread ends.
		/// </summary>
		private readonly ThreadLocal<SuffixedModelBinder> _suffixedModelBinder = new ThreadLocal<SuffixedModelBinder>();
		/// <summary>
		/// Full name of the id field of a row posted with IsNewRow (such as Lines[0].Id), set only
		/// while AddChildToCollection binds that row; BindModel answers a bind of exactly this name
		/// with the posted id from GetInsertedChildId.
		/// </summary>
		private readonly ThreadLocal<string> _insertedIdName = new ThreadLocal<string>();
		/// <summary>
		/// Entity types that the extenders of the EntityWithExtenders being bound extend, filled by
		/// SaveEntityToExtendTypes; a type is removed once an extender of it has its Master set, so
		/// each is linked once.
		/// </summary>
		private readonly ThreadLocal<IList<Type>> _entityToExtendTypes = new ThreadLocal<IList<Type>>();
		/// <summary>
		/// The last bound model whose type is in the extended types;
		/// SetEntityExtenderMasterProperty hands it to an extender's empty Master.
		/// </summary>
		private readonly ThreadLocal<object> _entityToExtendModel = new ThreadLocal<object>();
		/// <summary>
		/// Model name of the bind that found no prefix set; when a bind of this name (compared
		/// ignoring case) finishes, the suffixed binder and the owners are cleared.
		/// </summary>
		private readonly ThreadLocal<string> _currentPrefix = new ThreadLocal<string>();
		/// <summary>
		/// Type of the bind that set it, cleared in finally by a bind of that same type;
		/// GetNestedParentPropertyName walks property names from it.
		/// </summary>
		private readonly ThreadLocal<Type> _rootType = new ThreadLocal<Type>();
		/// <summary>
		/// Used when ResourceClassKey yields no PropertyValueRequired resource.
		/// </summary>
		private const string DEFAULT_MODEL_BINDER_VALUE_REQUIRED = "A value is required.";

		private IList<Type> EntityToExtendTypes { get => _entityToExtendTypes.Value; set => _entityToExtendTypes.Value = value; }

		private IDictionary<string, object> Owners
		{
			get
			{
				// Created on first read, so callers never see null; ClearOnEndRequest sets it back
				// to null.
				return _owners.Value ?? (_owners.Value = new Dictionary<string, object>());
			}
		}

		private object EntityToExtendModel { get => _entityToExtendModel.Value; set => _entityToExtendModel.Value = value; }

		private string CurrentPrefix { get => _currentPrefix.Value; set => _currentPrefix.Value = value; }

		private SuffixedModelBinder SuffixedModelBinder
		{
			get
			{
				return _suffixedModelBinder.Value ?? (_suffixedModelBinder.Value = new SuffixedModelBinder(GetProperty, BindProperty));
			}
		}

		private Type RootType { get => _rootType.Value; set => _rootType.Value = value; }

		/// <summary>
		/// Context of the top-level model, stored by OnModelUpdated instead of being validated at
		/// once; ValidateModel validates it later and then sets it back to null.
		/// </summary>
		private readonly ThreadLocal<ModelBindingContext> _complexModelBindingContext = new ThreadLocal<ModelBindingContext>();
		// The stored collections being bound, by their model name: CreateModel binds their posted rows onto their items.
		private readonly ThreadLocal<Dictionary<string, IEnumerable<IEntity>>> _storedRows = new ThreadLocal<Dictionary<string, IEnumerable<IEntity>>>(() => new Dictionary<string, IEnumerable<IEntity>>());
		// The entity being bound: a component's (an invoice's fees) tables are stored with it.
		private readonly ThreadLocal<IEntity> _entity = new ThreadLocal<IEntity>();
		public ModelBindingContext ComplexModelBindingContext {
			get {
				return _complexModelBindingContext.Value;
			}
			set {
				_complexModelBindingContext.Value = value;
			}
		}

		/// <summary>
		/// Returns eDef when Enum.Parse throws an ArgumentException, which covers a null, empty or
		/// unknown name (ArgumentNullException derives from it); a numeric string parses even when
		/// no member has that value, and names are matched case-sensitively.
		/// </summary>
		private static object EnumParse(Type eType, string eVal, object eDef)
		{
			object result = eDef;
			try
			{
				result = Enum.Parse(eType, eVal);
			}
			catch (ArgumentException)
			{
			}
			return result;
		}

		/// <summary>
		/// Drops the thread's extender types, owners, extender model, prefix and suffixed binder,
		/// so the next request served on the same thread starts without them.
		/// </summary>
		public void ClearOnEndRequest()
		{
			if (EntityToExtendTypes != null)
			{
				EntityToExtendTypes.Clear();
				EntityToExtendTypes = null;
			}
			if (_owners.Value != null)
			{
				_owners.Value.Clear();
				_owners.Value = null;
			}
			EntityToExtendModel = null;
			CurrentPrefix = null;
			_suffixedModelBinder.Value = null;
		}

		/// <summary>
		/// Returns the base properties with Id moved to the front and the others in their former
		/// order, so Id is bound first; a type without Id gets the base collection as it is.
		/// Example: Name, Id, Code becomes Id, Name, Code.
		/// </summary>
		protected override PropertyDescriptorCollection GetModelProperties(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			PropertyDescriptorCollection defaultPropertyDescriptorCollection = base.GetModelProperties(controllerContext, bindingContext);
			PropertyDescriptor idPropertyDescriptor = defaultPropertyDescriptorCollection["Id"];
			if (idPropertyDescriptor == null)
			{
				return defaultPropertyDescriptorCollection;
			}
			int idPropertyDescriptorIndex = defaultPropertyDescriptorCollection.IndexOf(idPropertyDescriptor);
			PropertyDescriptorCollection modifiedPropertyDescriptorCollection = new PropertyDescriptorCollection(new PropertyDescriptor[0]) { idPropertyDescriptor };
			foreach (PropertyDescriptor propertyDescriptor in defaultPropertyDescriptorCollection)
			{
				if (defaultPropertyDescriptorCollection.IndexOf(propertyDescriptor) != idPropertyDescriptorIndex)
					modifiedPropertyDescriptorCollection.Add(propertyDescriptor);
			}
			return modifiedPropertyDescriptorCollection;
		}

		public override object BindModel(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext)
		{
			if (controllerContext == null)
				throw new ArgumentNullException("controllerContext");
			if (bindingContext == null)
				throw new ArgumentNullException("bindingContext");

			// Runs on every bind, but SaveActionTag writes the tag only once per request.
			SaveActionTag(controllerContext, bindingContext);
			Type modelType = bindingContext.ModelType;
			// Replaces the extended types only when the model is an EntityWithExtenders; for other
			// models the earlier list stays.
			SaveEntityToExtendTypes(modelType);

			object model;
			// When the UDF helper binds the model, the return happens before the try block, so
			// none of the per-bind state below is touched.
			if (EntityUdfBinderHelper.TryBind(controllerContext, bindingContext, Binders, out model))
				return model;

			string modelName = bindingContext.ModelName;
			// A new row's id field is not bound by the base binder: its posted value is converted
			// and returned as it is.
			if (!string.IsNullOrWhiteSpace(_insertedIdName.Value) && string.CompareOrdinal(modelName, _insertedIdName.Value) == 0)
				return GetInsertedChildId(bindingContext);

			// Kept so that a nested bind, which sets _entity to its own entity, gives the
			// enclosing entity back in finally.
			IEntity outerEntity = _entity.Value;
			try
			{
				// The first bind that finds no prefix records its name; the finally block of the
				// bind with that name clears the per-bind state.
				if (String.IsNullOrEmpty(CurrentPrefix))
					CurrentPrefix = modelName;

				// The && binds before the ||: RootType is set when none is set and the model has
				// properties, and it is set again by any entity extender, even one nested inside
				// another root.
				if (RootType == null && bindingContext.PropertyMetadata.Count > 0 || EntityExtenderHelperEx.IsEntityExtender(modelType))
					RootType = modelType;
				// Registered under the model name so that CreateModel, binding a posted row such
				// as Lines[2], returns the stored item with that row's id.
				if (bindingContext.Model is IEnumerable<IEntity> storedRows)
					_storedRows.Value[modelName] = storedRows;
				// IsStored reads this entity when a component (Cmp) is bound, so that a component
				// of a stored entity counts as stored.
				if (bindingContext.Model is IEntity entity)
					_entity.Value = entity;
				// A list of stored rows (a view model's table, a process's RulesR), or of rows a view model drew from them (an availability
				// condition's or breakdown rule's RlStepsVM: a posted row is bound as a new row of the same Id), is refilled with its posted rows: its table posts
				// its changed and new rows only, each with IsNewRow, so its rows that are not posted are kept beside them, as a stored entity's table keeps them.
				// A list posted whole, its rows without IsNewRow (an intercompany chart's companies and links), is bound as posted.
				var unposted = (bindingContext.Model is IEnumerable rows && (rows is IList || rows is IEnumerable<IEntity>) && HasTableRow(bindingContext, modelName) ? rows : null)?.Cast<object>().Where(r => r is IEntity e ? !e.IsTransient() : r?.GetType().GetProperty("Id") != null).ToList();
				// The suffixed pass adds its properties to the model's type for every thread (TypeDescriptor): a bind waits for it, or
				// another request's bind of the type took them without their metadata (KeyNotFoundException) or bound them as its own.
				lock (SuffixedModelBinder.LookupPropertiesLockObj)
					model = base.BindModel(controllerContext, bindingContext);
				// Example: stored rows with Id 1 and Id 2; the post carries the changed row 2 and
				// a new row. CreateModel returned stored row 2 itself, so after binding the list
				// holds row 2 and the new row, and row 1 is added back. Entity rows are matched by
				// Contains; other rows are matched by equal Id values.
				if (unposted != null && model is IList list)
					foreach (var row in unposted.Where(r => !list.Contains(r) && (r is IEntity || !list.Cast<object>().Any(p => Equals(p.GetPropertyValue("Id"), r.GetPropertyValue("Id"))))))
						list.Add(row);
				else if (unposted != null && model is IEnumerable<IEntity> set) // a set of stored entity rows that is no table (an employee's managers)
					foreach (var row in unposted.Where(r => !set.Contains((IEntity)r)).ToList())
						model.GetType().GetMethod("Add").Invoke(model, new[] { row });
				// Covers only string models that request validation did not check.
				CheckForDangerousDataEvenIfValidationDisabled(controllerContext, bindingContext, model);
				// The last argument is true only when this bind's model type is the current root
				// type.
				SuffixedModelBinder.Bind(controllerContext, bindingContext, model, RootType == modelType);
				SaveEntityToExtendModel(modelType, model);
				SetEntityExtenderMasterProperty(modelType, model);
				SetModelStateErrorMessages(bindingContext);
				// Validation of the root waits until OnModelUpdated has stored its context, and
				// then runs after an EntityWithExtenders or an indexed row (a name ending in ']')
				// is bound; ValidateModel returns at once unless the types match.
				if ((ComplexModelBindingContext != null && (bindingContext.ModelType.IsEntityWithExtenders() || bindingContext.ModelName.Last() == ']')))
				{
					ValidateModel(controllerContext, bindingContext);
				}
				return model;
			}
			finally
			{
				// Only the bind of the root type, or a nested bind of the same type, clears it.
				if (RootType == bindingContext.ModelType)
					RootType = null;
				// Removes only this name's stored rows; a table's own registration under its
				// prefix is removed by GetTableChildListPropertyValue.
				_storedRows.Value.Remove(modelName);
				_entity.Value = outerEntity;
				// Also matches a name that differs from the prefix only in case.
				if (string.Equals(bindingContext.ModelName, CurrentPrefix, StringComparison.InvariantCultureIgnoreCase))
				{
					CurrentPrefix = null;
					SuffixedModelBinder.Clear();
					_owners.Value?.Clear();
				}
			}
		}

		/// <summary>
		/// Copies the bound context's additional metadata values into the root context's, leaving
		/// any key the root context already holds unchanged.
		/// </summary>
		private void SetContainerData(ModelBindingContext bindingContext)
		{
			Dictionary<string, object> complexMdlBindingAddVals = ComplexModelBindingContext.ModelMetadata.AdditionalValues;
			foreach (KeyValuePair<string, object> kvp in bindingContext.ModelMetadata.AdditionalValues)
			{
				if (!complexMdlBindingAddVals.ContainsKey(kvp.Key))
					complexMdlBindingAddVals.Add(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Validates the stored root context through base.OnModelUpdated once its model type is
		/// being bound. A child entity with no owner gets a new empty owner instance only for the
		/// duration of validation, and that owner is set back to null in finally. The stored
		/// context is then cleared, so the next request's root is stored again.
		/// </summary>
		private void ValidateModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			if (bindingContext.ModelType != ComplexModelBindingContext.ModelType)
				return;

			PropertyInfo ownerPropertyInfoToSet = null;
			object model = ComplexModelBindingContext.Model;
			bool ownerPropertySet = TryPrepareChildEntityToValidation(model, out ownerPropertyInfoToSet);
			try
			{
				ViewHelper.SetSkipOptionalValidation(controllerContext, bindingContext);
				SetContainerData(bindingContext);
				base.OnModelUpdated(controllerContext, ComplexModelBindingContext);
			}
			finally
			{
				if (ownerPropertySet)
					ClearChildEntityAfterValidation(model, null, ownerPropertyInfoToSet);
			}
			ComplexModelBindingContext = null;
		}

		/// <summary>
		/// Returns true only when it set the owner: the root is a child entity, its model is not
		/// null and its owner property is null; the owner is created with the type's parameterless
		/// constructor.
		/// </summary>
		private bool TryPrepareChildEntityToValidation(object model, out PropertyInfo ownerPropertyInfoToSet)
		{
			ownerPropertyInfoToSet = null;

			if (!ChildEntityHelper.IsChildEntity(ComplexModelBindingContext.ModelType))
				return false;

			if (model == null)
				return false;

			ownerPropertyInfoToSet = TypeReflection.GetPropertyOrRaise(
				ComplexModelBindingContext.ModelType,
				ChildEntityHelper.GetChildOwnerPropertyName());

			var ownerVal = ownerPropertyInfoToSet.GetValue(model);
			if (ownerVal != null)
				return false;

			ownerPropertyInfoToSet.SetValue(model, Activator.CreateInstance(ownerPropertyInfoToSet.PropertyType));

			return true;
		}

		/// <summary>
		/// ValidateModel passes null as the owner, so the owner property is cleared whenever the
		/// model is not null.
		/// </summary>
		private static void ClearChildEntityAfterValidation(object model, object owner, PropertyInfo ownerPropertyInfoToSet)
		{
			if (owner == null && model != null)
				ownerPropertyInfoToSet.SetValue(model, null);
		}

		/// <summary>
		/// A top-level model (no container type) is not validated here: its context is stored for
		/// ValidateModel. Properties of a container are validated at once by the base.
		/// </summary>
		protected override void OnModelUpdated(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));
			if (bindingContext == null)
				throw new ArgumentNullException(nameof(bindingContext));

			if (bindingContext.ModelMetadata.ContainerType == null)
				ComplexModelBindingContext = bindingContext;
			else
				base.OnModelUpdated(controllerContext, bindingContext);
		}

		/// <summary>
		/// Stores the posted tag as an int in HttpContext.Items: "3" stores 3 and "abc" stores
		/// null. Once the key exists, later binds of the request leave it unchanged.
		/// </summary>
		private static void SaveActionTag(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			if (bindingContext.ValueProvider.ContainsPrefix("tag") && !controllerContext.HttpContext.Items.Contains("tag"))
			{
				string tagAttemptedValue = bindingContext.ValueProvider.GetValue("tag").AttemptedValue;
				int tagValue;
				controllerContext.HttpContext.Items["tag"] = int.TryParse(tagAttemptedValue, out tagValue) ? tagValue : null;
			}
		}

		/// <summary>
		/// Example: ("Entity", "Id") gives Entity.Id, and an empty prefix gives Id alone.
		/// </summary>
		internal static string CreateSubPropertyNameEx(string prefix, string propertyName)
		{
			return CreateSubPropertyName(prefix, propertyName);
		}

		/// <summary>
		/// Acts only on an invalid EntityWithExtenders that has errors under indexed keys. For each
		/// such key, the first error is kept, and for a key starting with the UDF code property
		/// name and carrying a row index, that error gets the Row resource, " # " and the index
		/// plus one in front. Example: index 2 with "Required" becomes Row # 3: Required. Merge
		/// then replaces that key's state, so only this one message remains for the key.
		/// </summary>
		private static void SetModelStateErrorMessages(ModelBindingContext bindingContext)
		{
			var modelStateWithErrors = bindingContext.ModelState.Where(pair => pair.Value.Errors.Any() && pair.Key.IndexOf("[", StringComparison.Ordinal) >= 0).ToList();

			if (!bindingContext.ModelType.IsEntityWithExtenders() || bindingContext.ModelState.IsValid ||
				modelStateWithErrors.Count == 0)
				return;

			var oldModelState = new ModelStateDictionary();
			var rowNoStr = MiroLin.Web.SR.Row + " # ";
			Func<KeyValuePair<string, ModelState>, KeyValuePair<string, ModelState>> mapFunc = p =>
			{
				var rowIdx = p.Key.GetIndex();
				var oldModelStateVal = new ModelState();
				var errorMsg = p.Value.Errors[0].ErrorMessage;
				string errorMessage;
				if (rowIdx.HasValue && errorMsg.IndexOf(rowNoStr, StringComparison.Ordinal) < 0 &&
					p.Key.StartsWith(EntityUDFHelper.GetCodePropName(), StringComparison.InvariantCulture))

				{
					errorMessage = rowNoStr + (rowIdx + 1) + ": " + errorMsg;
				}
				else
				{
					errorMessage = errorMsg;
				}

				oldModelStateVal.Errors.Add(new ModelError(errorMessage));
				return new KeyValuePair<string, ModelState>(p.Key, oldModelStateVal);
			};

			var errorListOfViewModel = modelStateWithErrors.Select(mapFunc);

			foreach (var pair in errorListOfViewModel)
			{
				oldModelState.Add(pair);
			}

			bindingContext.ModelState.Merge(oldModelState);
		}

		/// <summary>
		/// Keeps the model when its business type, or that type's base type, is one of the extended
		/// types; a later match overwrites an earlier one.
		/// </summary>
		private void SaveEntityToExtendModel(Type modelType, object model)
		{
			if (EntityToExtendTypes == null || !modelType.IsGenericInterfaceImplementation(typeof(IEntity<>)))
				return;

			if (modelType.IsViewModel())
				modelType = modelType.GetBusinessEntityTypeFromViewModel();

			if (EntityToExtendTypes.All(t => t != modelType) &&
				EntityToExtendTypes.All(t => t != modelType.BaseType))
				return;

			EntityToExtendModel = model;
		}

		/// <summary>
		/// Sets the extender's Master to the saved extended model when the extender's entity type
		/// equals the saved model's business type or its base type and Master is still null. It is
		/// called after a bind and also when BindProperty binds Master, so a Master that bound to
		/// null is filled as well.
		/// </summary>
		private void SetEntityExtenderMasterProperty(Type modelType, object entityExtenderModel)
		{
			if (entityExtenderModel == null || EntityToExtendModel == null || !EntityExtenderHelperEx.IsEntityExtender(modelType))
				return;

			Type entityToExtendType = EntityToExtendModel.GetType();
			if (entityToExtendType.IsViewModel())
				entityToExtendType = entityToExtendType.GetBusinessModelType();

			Type extendedEntityType;
			if (!modelType.TryGetEntityFromExtender(out extendedEntityType) ||
				(extendedEntityType != entityToExtendType && extendedEntityType != entityToExtendType.BaseType))
				return;

			var entityExtenderMasterPropInfo = modelType.GetProperty("Master");
			if (entityExtenderMasterPropInfo == null || entityExtenderMasterPropInfo.GetValue(entityExtenderModel) != null)
				return;

			entityExtenderMasterPropInfo.SetValue(entityExtenderModel, EntityToExtendModel, null);
			// Each extended type is linked once.
			EntityToExtendTypes.Remove(extendedEntityType);
		}

		/// <summary>
		/// Builds the distinct list of the first generic argument of each extender's
		/// EntityExtender&lt;,&gt; base; when there are no extenders it stores null, which turns
		/// SaveEntityToExtendModel off.
		/// </summary>
		private void SaveEntityToExtendTypes(Type modelType)
		{
			if (!modelType.IsEntityWithExtenders())
				return;

			var extenderTypes = modelType.GetExtenderTypes();
			EntityToExtendTypes = extenderTypes.Count > 0
									? extenderTypes.Select(extenderType => extenderType.GetGenericSubclassLike(typeof(EntityExtender<,>)).GetGenericArguments()[0]).Distinct().ToList()
									: null;
		}

		/// <summary>
		/// Adds an error only for a named string that request validation skipped (switched off on
		/// the controller or the property). The excerpt starts at the index HtmlRequestValidator
		/// reports and holds at most 10 characters, with '&lt;' written as &amp;lt;. Example: a
		/// 20-character value reported at index 15 shows its last 5 characters.
		/// </summary>
		private static void CheckForDangerousDataEvenIfValidationDisabled(ControllerContext controllerContext, ModelBindingContext bindingContext, object model)
		{
			if (model == null || bindingContext.ModelType != typeof(string) || string.IsNullOrEmpty(bindingContext.ModelName))
				return;
			bool validateRequest = controllerContext.Controller.ValidateRequest && bindingContext.ModelMetadata.RequestValidationEnabled;
			if (validateRequest)
				return;
			var valStr = model.ToString();
			int invalidValueIndex;
			if (!HtmlRequestValidator.IsSafeHtml(valStr, out invalidValueIndex))
			{
				bindingContext.ModelState.AddModelError(bindingContext.ModelName, "Potentially dangerous data found. ..." + valStr.Substring(invalidValueIndex, Math.Min(valStr.Length - invalidValueIndex, 10)).Replace("<", "&lt;"));
			}
		}

		protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));
			if (bindingContext == null)
				throw new ArgumentNullException(nameof(bindingContext));

			// An interface type is replaced by the runtime type of the model already present.
			modelType = modelType?.IsInterface == true && bindingContext.Model != null ? bindingContext.Model.GetType() : modelType;

			// Read-only and IList<T> interfaces cannot be created, so a List<T> of the same item
			// type is created instead.
			if (modelType?.IsInterface == true && (modelType.IsSubclassOfGeneric(typeof(IReadOnlyCollection<>)) || modelType.IsSubclassOfGeneric(typeof(IReadOnlyList<>)) || modelType.IsSubclassOfGeneric(typeof(IList<>))))
			{
				modelType = typeof(List<>).MakeGenericType(modelType.GetGenericArguments()[0]);
			}

			// A posted row of a stored collection is bound onto the stored item of its id: a new item with that id beside it
			// is refused on save ("a different object with the same identifier").
			int rowIndex = bindingContext.ModelName?.EndsWith("]", StringComparison.Ordinal) == true ? bindingContext.ModelName.LastIndexOf('[') : -1;
			// A rowIndex above 0 excludes names that start with '['. Example: for Lines[3] with
			// Lines[3].Id posted as 42, the stored rows under Lines are searched for the item
			// whose invariant Id string is 42 and which is not transient.
			var rowId = rowIndex > 0 ? bindingContext.ValueProvider.GetValue(CreateSubPropertyName(bindingContext.ModelName, "Id"))?.AttemptedValue : null;
			if (rowId != null && _storedRows.Value.TryGetValue(bindingContext.ModelName.Substring(0, rowIndex), out var rows))
			{
				var storedRow = rows.FirstOrDefault(r => Convert.ToString(r.Id, CultureInfo.InvariantCulture) == rowId && !r.IsTransient());
				if (storedRow != null)
					return storedRow;
			}

			// Types other than EntityWithExtenders are created by the base.
			Type type = typeof(EntityWithExtenders<,>);
			if (modelType == null || !modelType.IsSubclassOfGeneric(type))
				return base.CreateModel(controllerContext, bindingContext, modelType);

			// The properties of an EntityWithExtenders are then read by unprefixed names such as
			// Entity.Id, the names that GetEntityWithExtendersGeneric and RemoveEmptyExtenders
			// read.
			if (!String.IsNullOrWhiteSpace(bindingContext.ModelName))
				bindingContext.ModelName = string.Empty;

			return GetEntityWithExtendersGeneric(bindingContext, modelType);
		}

		/// <summary>
		/// A read-only property still counts as updatable when its type is a class other than
		/// string or an array, because its existing object can be filled in place.
		/// </summary>
		private static bool CanUpdateReadonlyTypedReference(Type type)
		{
			return !type.IsValueType && !type.IsArray && (type != typeof(string));
		}

		private static bool ShouldUpdateProperty(PropertyDescriptor property, Predicate<string> propertyFilter)
		{
			return (!property.IsReadOnly || CanUpdateReadonlyTypedReference(property.PropertyType))
				   && propertyFilter.Invoke(property.Name);
		}

		/// <summary>
		/// The checks run in a fixed order (tree view, table, multi-select, enum set, enum choice,
		/// security definitions, default), so a type that matches several takes the first path. An
		/// encryption failure while binding becomes a model-level error under the empty key instead
		/// of an exception.
		/// </summary>
		protected override void BindProperty(
			ControllerContext controllerContext, ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));
			if (bindingContext == null)
				throw new ArgumentNullException(nameof(bindingContext));
			try
			{
				if (propertyDescriptor != null)
				{
					// Tree views are bound exactly as multi-selects.
					if (TypeExtensions.IsTreeViewEntityProperty(propertyDescriptor.PropertyType))
					{
						BindTreeView(bindingContext, propertyDescriptor);
					}
					else
					{
						// Table properties take the child-list path only when at least one row is
						// posted with IsNewRow, on a stored entity or its component (its table posts its
						// changed and new rows only), or for the security policy's definition list, which
						// uses this path without that check.
						if (TypeExtensions.IsTableEntityProperty(propertyDescriptor.PropertyType) &&
							(HasTableRow(bindingContext, CreateSubPropertyName(bindingContext.ModelName, propertyDescriptor.Name)) || IsStored(bindingContext.Model) ||
							 propertyDescriptor.ComponentType == typeof(SecurityPolicy) && propertyDescriptor.PropertyType.GetGenericArguments()[0] == typeof(SByDefForPolicy)))
						{
							BindChildEnumerableProperty(controllerContext, bindingContext, propertyDescriptor,
														GetTableChildListPropertyValue);
						}

						else if (TypeExtensions.IsMultiSelectLookup(propertyDescriptor.PropertyType))
						{
							BindMultiSelect(bindingContext, propertyDescriptor);
						}
						else if (TypeExtensions.IsEnumSet(propertyDescriptor.PropertyType))
						{
							BindSet(controllerContext, bindingContext, propertyDescriptor);
						}
						else if (TypeExtensions.IsEnumChoice(propertyDescriptor.PropertyType))
						{
							BindEnum(controllerContext, bindingContext, propertyDescriptor);
						}
						else if (TypeExtensions.IsSByDefsSet(propertyDescriptor.PropertyType))
						{
							// The owner is bound first because BindSByDefs replaces the definition
							// inside src.Owner.SecuritiesBy.
							InitializeOwner(controllerContext, bindingContext);
							BindSByDefs(bindingContext, propertyDescriptor);						
						}
						else
						{
							// A box the card draws posts nothing when unticked (its name is posted among the drawn boxes):
							// false, as on a new template, also on the stored entity an edit card is bound onto.
							string name = CreateSubPropertyName(bindingContext.ModelName, propertyDescriptor.Name);
							// ContainsPrefix fails only when nothing at all is posted for the box;
							// the drawn-box names are compared ignoring case.
							if (propertyDescriptor.PropertyType == typeof(bool) && !bindingContext.ValueProvider.ContainsPrefix(name) &&
								bindingContext.ValueProvider.GetValue(ViewModelConfiguration.ComponentBuilders.BooleanBuilder.DRAWN_BOXES)?.RawValue is string[] boxes && boxes.Contains(name, StringComparer.OrdinalIgnoreCase))
								propertyDescriptor.SetValue(bindingContext.Model, false);
							// Runs after the unticked box is set to false, so a box with no posted
							// value keeps false.
							base.BindProperty(controllerContext, bindingContext, propertyDescriptor);
							var modelType = bindingContext.ModelType;
							var propertyName = propertyDescriptor.Name;
							// When an extender's Master is bound and still empty, it is filled
							// from the saved extended model.
							if (EntityExtenderHelperEx.IsEntityExtender(modelType) &&
								EntityExtenderHelperEx.IsExtenderMasterPropertyName(propertyName))
									SetEntityExtenderMasterProperty(modelType, bindingContext.Model);

							// Owners holds the row prefix only while UpdateDetailCollection binds
							// that row, so the owner property is set only for table rows.
							if (ChildEntityHelper.IsChildEntity(modelType) &&
								ChildEntityHelper.IsChildOwnerPropertyName(propertyName) &&
								Owners.ContainsKey(bindingContext.ModelName))
									SetChildOwnerProperty(bindingContext, propertyName);
						}
					}
				}
			}
			catch (FileContentEncryptionException e)
			{
				// The empty key makes this a model-level error rather than one on the property.
				bindingContext.ModelState.AddModelError(String.Empty, e.Message);
			}
		}

		/// <summary>
		/// Checks each child key under the prefix (Lines[0], Lines[1] and so on) for a posted
		/// IsNewRow and returns true at the first one. A value provider that cannot list keys gives
		/// false.
		/// </summary>
		private static bool HasTableRow(ModelBindingContext bindingContext, string prefix)
		{
			var valProv = bindingContext.ValueProvider as IEnumerableValueProvider;
			foreach (string key in valProv?.GetKeysFromPrefix(prefix).Values ?? Enumerable.Empty<string>())
			{
				string rowProp = key + ".IsNewRow";
				if (bindingContext.ValueProvider.ContainsPrefix(rowProp))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A null owner leaves the property unchanged. An owner of the property's type is assigned
		/// directly; otherwise the first non-public instance property of the owner with that type
		/// supplies the value, and when there is none the property stays as it is.
		/// </summary>
		private void SetChildOwnerProperty(ModelBindingContext bindingContext, string propertyName)
		{
			object owner = Owners[bindingContext.ModelName];
			var ownerType = owner?.GetType();
			if (ownerType == null)
				return;

			PropertyInfo pi = TypeReflection.GetPropertyOrRaise(
				bindingContext.ModelType,
				propertyName);

			if (ownerType == pi.PropertyType)
			{
				pi.SetValue(bindingContext.Model, owner);
			}
			else
			{
				var propertyInfo = Array.Find(
					ownerType.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance),
					p => p.PropertyType == pi.PropertyType);
				if (propertyInfo != null)
					pi.SetValue(bindingContext.Model, propertyInfo.GetValue(owner));
			}
		}

		/// <summary>
		/// Sets the owner property from Owners instead of from posted values, with the same
		/// validation steps as BindChildEnumerableProperty; when the owner key already has errors
		/// the base binding runs instead. Without an Owners entry for the model name it does
		/// nothing.
		/// </summary>
		private void BindOwnerPeoprty(ControllerContext controllerContext, ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor)
		{
			string modelName = bindingContext.ModelName;
			object model;
			if (!Owners.TryGetValue(modelName, out model))
				return;

			string ownerPropName = ChildEntityHelper.GetChildOwnerPropertyName();
			string fullBindingName = CreateSubPropertyName(modelName, ownerPropName);
			bindingContext.PropertyMetadata[ownerPropName].Model = model;
			ModelState modelState = bindingContext.ModelState[fullBindingName];
			if (modelState == null || modelState.Errors.Count == 0)
			{
				if (!OnPropertyValidating(controllerContext, bindingContext, propertyDescriptor, model))
					return;
				SetProperty(controllerContext, bindingContext, propertyDescriptor, model);
				OnPropertyValidated(controllerContext, bindingContext, propertyDescriptor, model);
			}
			else
			{
				base.BindProperty(controllerContext, bindingContext, propertyDescriptor);
			}
		}

		/// <summary>
		/// Callback of the suffixed binder: returns null when nothing is posted under the
		/// property's full name, otherwise binds it with the binder of its type in a new context
		/// whose metadata model is the property's current value. No property filter is passed to
		/// that context.
		/// </summary>
		private object GetProperty(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			string fullPropertyKey = CreateSubPropertyName(bindingContext.ModelName, propertyDescriptor.Name);
			if (!bindingContext.ValueProvider.ContainsPrefix(fullPropertyKey))
				return null;

			var propertyBinder = Binders.GetBinder(propertyDescriptor.PropertyType);
			object propertyMetadataModel = propertyDescriptor.GetValue(bindingContext.Model);
			ModelMetadata propertyMetadata = bindingContext.PropertyMetadata[propertyDescriptor.Name];
			propertyMetadata.Model = propertyMetadataModel;
			var propBindCtx = new ModelBindingContext
			{
				ModelMetadata = propertyMetadata,
				ModelName = fullPropertyKey,
				ModelState = bindingContext.ModelState,
				ValueProvider = bindingContext.ValueProvider
			};

			return GetPropertyValue(controllerContext, propBindCtx, propertyDescriptor, propertyBinder);
		}

		private static void BindTreeView(
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			BindMultiSelect(bindingContext, propertyDescriptor);
		}

		/// <summary>
		/// Finds the owner property by exact name and binds it only when it is updatable and the
		/// property filter allows it.
		/// </summary>
		private void InitializeOwner(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			PropertyDescriptor ownerProp = GetModelProperties(controllerContext, bindingContext).Find(
				ChildEntityHelper.GetChildOwnerPropertyName(), false);
			if (ShouldUpdateProperty(ownerProp, bindingContext.PropertyFilter))
				BindOwnerPeoprty(controllerContext, bindingContext, ownerProp);
		}

		/// <summary>
		/// The posted value is a comma list of items of the form dstId=id/data. Example: 5=12/abc
		/// gives the three parts 5, 12 and abc; the definition whose Ent.Id prints as 5 gets Id 12
		/// and then Deserialize("abc"), and only the first such definition is changed. The middle
		/// part must be a number or long.Parse throws.
		/// </summary>
		private static void BindSByDefs(ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor)
		{
			ValueProviderResult propNameToBindVal = bindingContext.ValueProvider.GetValue(bindingContext.ModelName + "." + propertyDescriptor.Name);
			string sbdValues = String.Empty;
			if (propNameToBindVal != null)
				sbdValues = propNameToBindVal.AttemptedValue;

			var src = bindingContext.Model as SByDefForPolicy;
			if (src == null)
				return;
			foreach (string idValuePairStr in sbdValues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var idValuePair = idValuePairStr.Split(new char[] { '=', '/' });
				if (idValuePair.Length == 3 && sbdValues.Contains('=') && sbdValues.Contains('/'))
				{
					object dstId = null;
					long parsedLong;
					if (long.TryParse(idValuePair[0], out parsedLong))
						dstId = parsedLong;
					else
					{
						int parsedInt;
						if (int.TryParse(idValuePair[0], out parsedInt))
							dstId = parsedInt;
					}
					long id = long.Parse(idValuePair[1]);
					foreach (var sdb in src.Defs)
					{
						if (sdb.Ent.Id.ToString() != (dstId != null ? dstId.ToString() : null))
							continue;
						((Entity<long>)sdb).Id = id;
						sdb.Deserialize(idValuePair[2]);
						break;
					}
				}
			}
			// Runs even when nothing was posted: First requires the owner to hold an entry with
			// src's Name, and src takes that entry's place in the owner's set.
			var removeSbV = src.Owner.SecuritiesBy.First(x => x.Name == src.Name);
			src.Owner.SecuritiesBy.Remove(removeSbV);
			src.Owner.SecuritiesBy.Add(src);

		}

		/// <summary>
		/// The posted value is a comma list of ids, each optionally followed by =value, for example
		/// 7=x,9. Ids are upper-cased (invariant) and parsed with the id type's static
		/// Parse(string) when it has one. A duplicate id makes Dictionary.Add throw, and an empty
		/// post leaves the collection unchanged.
		/// </summary>
		private static void BindMultiSelect(
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			Type itemType = propertyDescriptor.PropertyType.GetGenericArguments()[0];
			var itemIdType = itemType.GetListIdPropertyType();
			var tagTypeProp = itemType.GetProperty("TagType");
			var tagProp = itemType.GetProperty("Tag");
			bool isTagEnable = tagProp != null && tagTypeProp != null;
			// TagType is read as a static property; when items carry a Tag, the ids name entities
			// of that tag type, and each loaded entity is wrapped in a new item.
			var tagType = (Type)(isTagEnable ? tagTypeProp.GetValue(null, null) : itemType);
			var realIdType = isTagEnable ? tagType.GetListIdPropertyType() : itemIdType;

			var id = bindingContext.ModelName.IsNullOrWhiteSpace()
				? propertyDescriptor.Name
				: bindingContext.ModelName + "." + propertyDescriptor.Name;
			ValueProviderResult propNameToBindVal = bindingContext.ValueProvider.GetValue(id);
			string idValuesPairs = null;
			if (propNameToBindVal != null)
				idValuesPairs = propNameToBindVal.AttemptedValue;

			if (string.IsNullOrEmpty(idValuesPairs))
				return;
			PropertyInfo pi = TypeReflection.GetPropertyOrRaise(bindingContext.ModelType, propertyDescriptor.Name);
			var collection = pi.GetValue(bindingContext.Model, null);
			if (collection == null)
			{
				// A missing collection is replaced by an empty HashSet<T> before it is filled.
				collection = Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(itemType));
				pi.SetValue(bindingContext.Model, collection, null);
			}
			MethodInfo staticParseMethod = realIdType.GetMethod(
				"Parse",
				new[] { typeof(string) });

			Dictionary<object, object> idsValues = new Dictionary<object, object>();
			var idsStrs = idValuesPairs
				.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(idStr => idStr.Split(new char[] { '=' }));
			foreach (var pair in idsStrs)
			{
				pair[0] = pair[0].ToUpper(CultureInfo.InvariantCulture);
				if (pair.Length == 2 && idValuesPairs.Contains('='))
					idsValues.Add(
						staticParseMethod != null ? 
							staticParseMethod.Invoke(null, new object[]{pair[0]}) 
							: pair[0],
						pair[1]);
				else
					idsValues.Add(
						staticParseMethod != null ? 
							staticParseMethod.Invoke(null, new object[] { pair[0] }) :
							pair[0],
						null);
			}
			Dictionary<object, object> realIdsValues = new Dictionary<object, object>();
			// Ids that the query does not find get no entry here and are therefore dropped from
			// the result.
			InitializeCollection(realIdsValues, tagType, idsValues.Keys.ToArray());
			if (isTagEnable)
			{
				foreach (object key in idsValues.Keys)
				{
					if (realIdsValues.ContainsKey(key))
					{
						object cl = Activator.CreateInstance(itemType);
						tagProp.SetValue(cl, realIdsValues[key], null);
						realIdsValues[key] = cl;
					}
				}
			}
			// Each loaded item receives its posted value, or null for an id posted without one,
			// through a static Deserialize(item, string).
			var methodDeserialize = itemType.GetMethod("Deserialize", new[] { itemType, typeof(string) });
			if (methodDeserialize != null)
				foreach (object key in realIdsValues.Keys)
				{
					methodDeserialize.Invoke(null, new object[] { realIdsValues[key], idsValues[key] });
				}

			CollectionHelpers.ReplaceCollection(itemType, collection, realIdsValues.Values);
		}

		/// <summary>
		/// Loads every item with one criteria query on the ids and fetches each collection property
		/// (string excluded) in the same query; DistinctRootEntity removes the duplicate roots that
		/// those joins return. Each item is evicted from the session, so later changes to it are
		/// not flushed.
		/// </summary>
		private static void InitializeCollection(IDictionary<object, object> collection, Type itemType, object[] keys)
		{
			var sesHelper = RepositoryHelper.GetSession();
			var criteria = sesHelper.CreateCriteria(itemType)
				// string ids come upper-cased: compared upper-cased, as a case-insensitive database (SQL Server) compares them
				.Add(NHibernate.Criterion.Restrictions.In(keys.FirstOrDefault() is string ? NHibernate.Criterion.Projections.SqlFunction("upper", NHibernate.NHibernateUtil.String, NHibernate.Criterion.Projections.Id()) : NHibernate.Criterion.Projections.Id(), keys));
			var properties = itemType.GetProperties();
			foreach (var property in properties)
			{
				if (property.PropertyType != typeof(string) && property.PropertyType.IsImplementInterface(typeof(IEnumerable)))
					NHibernate.SelectModeExtensions.Fetch(criteria, NHibernate.SelectMode.Fetch, property.Name, null);
			}
			foreach (var item in criteria.SetResultTransformer(NHibernate.Transform.Transformers.DistinctRootEntity).List())
			{
				object id = ((IEntity)item).Id;
				collection.Add(id is string stringId
					? stringId.ToUpperInvariant()
					: id, item);

				sesHelper.Evict(item);

			}
		}
		/// <summary>
		/// Takes the first form or query key that contains the property name, skips it when
		/// ModelState already has an entry for that key, and splits its value on commas. Enum names
		/// that fail to parse are dropped, as are list entries the parser returns as null. Example:
		/// A,B,Zzz gives A and B. The empty ModelState added afterwards marks the key as bound, so
		/// a second pass over it does nothing.
		/// </summary>
		private static void BindSet(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			string propName = propertyDescriptor.Name;
			Type itemEnumType = propertyDescriptor.PropertyType.GetGenericArguments()[0];

			var allfAlues = GetKeyValuePairs(controllerContext.HttpContext.Request);
			var formReqKey = allfAlues.Select(item => item.Key).FirstOrDefault(x => x.Contains(propName));
			if (String.IsNullOrEmpty(formReqKey))
				return;

			PropertyInfo pi = TypeReflection.GetPropertyOrRaise(bindingContext.ModelType, propName);
			var set = pi.GetValue(bindingContext.Model, null) ??
					  Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(itemEnumType));
			var modelErVal = bindingContext.ModelState[formReqKey];
			if (modelErVal != null)
				return;

			var itemValVals = allfAlues.First(x => x.Key == formReqKey).Value.Split(',').ToList();
			object enumValues = itemEnumType.IsEnum
				? itemValVals.Select(eVal => EnumParse(itemEnumType, eVal, null))
					.Where(item => item != null).ToList()
				: (itemEnumType.IsImplementInterface(typeof(ViewModelConfiguration.ComponentBuilders.IListEntityEnum)) ? 
					(object)itemValVals.Select(eVal => ViewModelConfiguration.ComponentBuilders.EntityMultiSelectListBuilder.Parse(itemEnumType, eVal))
						.Where(item => item != null).ToList()
					: null);
			CollectionHelpers.ReplaceCollection(itemEnumType, set, enumValues);

			bindingContext.ModelState.Add(formReqKey, new ModelState());

			// Needed when the set was created above rather than read from the property.
			pi.SetValue(bindingContext.Model, set, null);
		}

		/// <summary>
		/// Reads the unvalidated form and then the query string, so these reads are not stopped by
		/// request validation, and a key present in both is found first with its form value. Keys
		/// that are empty or whitespace are skipped, and the collection's indexer gives repeated
		/// values joined by commas.
		/// </summary>
		private static IEnumerable<KeyValuePair<string, string>> GetKeyValuePairs(HttpRequestBase req)
		{
			List<KeyValuePair<string, string>> formReq = new List<KeyValuePair<string, string>>();
			void ReadKVP(System.Collections.Specialized.NameValueCollection nvc)
			{
				foreach (string k in nvc.AllKeys)
				{
					if (!k.IsNullOrWhiteSpace())
					{
						string v = nvc[k];
						formReq.Add(new KeyValuePair<string, string>(k, v));
					}
				}
			}

			ReadKVP(req.Unvalidated.Form);
			ReadKVP(req.Unvalidated.QueryString);

			return formReq;
		}

		/// <summary>
		/// Looks for the key in three steps: the full name exactly (or with its first letter
		/// upper-cased), then any key containing the full name followed by '_', then the bracket
		/// form of the name. A key already in ModelState, or no key at all, leaves the property
		/// unchanged; an unparsable value sets null, and the key is then marked as bound.
		/// </summary>
		private static void BindEnum(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor)
		{
			string propName = propertyDescriptor.Name;
			Type pType = propertyDescriptor.PropertyType;

			var allfAlues = GetKeyValuePairs(controllerContext.HttpContext.Request);

			// NOTE на локалузе нашёл случай, когда выносил массовые настройки в отдельное окошко. В этом случае перечисляемое свойство будет приходить в Находил значения перечилсения в форме:
			// в имени параметра не однозначно сохраняется уровень (.property-Value против property-Value)
			// В имени будет присуствовать _. место, где таких выток по идее не должно быть, поэтому
			// мы будем пересобирать ключ.
			string propFullName = (String.IsNullOrEmpty(bindingContext.ModelName) ? "" : bindingContext.ModelName + ".") + propName;
			string propPrefix = propFullName + "_";

			string[] allKeys = allfAlues.Select(x => x.Key).ToArray();
			var formReqKey = Array.Find(allKeys, x => string.CompareOrdinal(x, propFullName) == 0 || string.CompareOrdinal(x, propFullName.UpperFirst()) == 0);
			if (formReqKey.IsNullOrWhiteSpace())
				formReqKey = Array.Find(allKeys, x => x.Contains(propPrefix) || x.Contains(propPrefix.UpperFirst()));
			if (String.IsNullOrWhiteSpace(formReqKey))
			{
				string bracketsName = ConvertNameToSquareBracketsPattern(propFullName);
				formReqKey = Array.Find(allKeys, x => string.CompareOrdinal(x, bracketsName) == 0 || string.CompareOrdinal(x, bracketsName.UpperFirst()) == 0);
			}

			if (String.IsNullOrEmpty(formReqKey))
				return;
			var modelErVal = bindingContext.ModelState[formReqKey];
			if (modelErVal != null)
				return;
			string eVal = allfAlues.First(x => x.Key == formReqKey).Value;
			// Example: A.B.C becomes A[B][C], A.B[0] becomes A[B][0], and Rows[0].Kind becomes
			// Rows[0][Kind].
			string ConvertNameToSquareBracketsPattern(string name)
			{
				var nameParts = name.Select(x => x.ToString()).ToList();
				bool needInsertOpenSqB = false;
				for (int i = 0; i < nameParts.Count; i++)
				{
					string c = nameParts[i];
					if (c == ".")
					{
						nameParts[i] = needInsertOpenSqB ? "][" : "[";
						needInsertOpenSqB = true;
					}
					else if (needInsertOpenSqB && c == "[")
					{
						needInsertOpenSqB = false;
						nameParts[i] = "][";
					}
				}
				if (needInsertOpenSqB)
					nameParts.Add("]");

				return String.Concat(nameParts);
			}


			object value = EnumParse(pType, eVal, null);
			bindingContext.ModelState.Add(formReqKey, new ModelState());

			TypeReflection.GetPropertyOrRaise(bindingContext.ModelType, propName).SetValue(bindingContext.Model, value, null);

		}

		/// <summary>
		/// When nothing is posted under the property's prefix, or no list getter is given, the base
		/// binder handles the property. Otherwise the getter fills the list and returns it, and the
		/// list is validated and set like any bound value, unless the prefix already has errors, in
		/// which case the base binder runs.
		/// </summary>
		private void BindChildEnumerableProperty(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor,
			Func<ControllerContext, ModelBindingContext, PropertyDescriptor, string, object> getChildList)
		{
			string prefix = CreateSubPropertyName(bindingContext.ModelName, propertyDescriptor.Name);

			if (getChildList == null || !bindingContext.ValueProvider.ContainsPrefix(prefix))
			{
				base.BindProperty(controllerContext, bindingContext, propertyDescriptor);
				return;
			}

			object model = getChildList(controllerContext, bindingContext, propertyDescriptor, prefix);
			bindingContext.PropertyMetadata[propertyDescriptor.Name].Model = model;

			ModelState modelState = bindingContext.ModelState[prefix];
			if (modelState == null || modelState.Errors.Count == 0)
			{
				if (!OnPropertyValidating(controllerContext, bindingContext, propertyDescriptor, model))
					return;
				SetProperty(controllerContext, bindingContext, propertyDescriptor, model);
				OnPropertyValidated(controllerContext, bindingContext, propertyDescriptor, model);
			}
			else
			{
				base.BindProperty(controllerContext, bindingContext, propertyDescriptor);
			}
		}

		/// <summary>
		/// Trims commas from the ends of the posted id and converts it to the model type, so 12,
		/// gives 12 for an int. A failed conversion returns the current model, which also happens
		/// for nullable types such as int?, because Convert.ChangeType rejects them.
		/// </summary>
		private static object GetInsertedChildId(ModelBindingContext bindingContext)
		{
			try
			{
				var vl = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
				var idAttemptedValue = vl.AttemptedValue;
				idAttemptedValue = idAttemptedValue.TrimChar(',');
				return Convert.ChangeType(idAttemptedValue, bindingContext.ModelType);
			}
			catch (InvalidCastException)
			{
				return bindingContext.Model;
			}
			catch (FormatException)
			{
				return bindingContext.Model;
			}

		}

		/// <summary>
		/// Acts only when the value is an ICollection&lt;T&gt; of the list's item type, and binds
		/// the rows into that same collection; every entry of Owners is cleared afterwards.
		/// </summary>
		private void InitializeCollectionOfChilds(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			Type modelType,
			string prefix,
			IEnumerable model)
		{
			if (model == null)
				return;
			Type enumTypeInterface = modelType.ExtractGenericInterface(typeof(IEnumerable<>));
			if (enumTypeInterface == null)
				return;
			Type elementType = enumTypeInterface.GetGenericArguments()[0];
			if (!typeof(ICollection<>).MakeGenericType(elementType).IsInstanceOfType(model))
				return;
			var childrenMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, modelType);
			var itemContext = new ModelBindingContext
			{
				ModelMetadata = childrenMetadata,
				ModelName = prefix,
				ModelState = bindingContext.ModelState,
				PropertyFilter = bindingContext.PropertyFilter,
				ValueProvider = bindingContext.ValueProvider
			};
			try
			{
				UpdateDetailCollection(controllerContext, bindingContext, itemContext, elementType);
			}
			finally
			{
				Owners.Clear();
			}
		}

		/// <summary>
		/// Starts from a copy of the collection's current items and appends each bound row, so the
		/// target ends as its former items followed by the rows. By default candidates run 0, 1, 2
		/// until the first index with nothing posted (Lines[0] and Lines[1] posted binds two rows);
		/// with posted index values every candidate is tried. The target is replaced only when at
		/// least one row was bound.
		/// </summary>
		internal void UpdateDetailCollection(ControllerContext controllerContext, ModelBindingContext bindingContext, ModelBindingContext itemContext, Type elementType)
		{
			bool stopOnIndexNotFound;
			IEnumerable<string> indexCandidates;
			GetIndexes(itemContext, out stopOnIndexNotFound, out indexCandidates);

			var newContents = itemContext.Model as IEnumerable<object> != null ? new List<object>((IEnumerable<object>)itemContext.Model) : new List<object>();

			bool updated = false;
			foreach (var itemPrefix in indexCandidates.Select(str => CreateSubIndexName(itemContext.ModelName, str)))
			{
				if (!itemContext.ValueProvider.ContainsPrefix(itemPrefix))
				{
					if (stopOnIndexNotFound)
						break;
				}
				else
				{
					// While the row is bound, its prefix maps to the model that owns the table,
					// which BindProperty and BindOwnerPeoprty read; a duplicate prefix would make
					// Add throw.
					Owners.Add(itemPrefix, bindingContext.Model);
					try
					{
						AddChildToCollection(controllerContext, itemContext, newContents, elementType, itemPrefix);
					}
					finally
					{
						Owners.Remove(itemPrefix);
					}
					updated = true;
				}
			}

			if (newContents.Count == 0 || !updated)
				return;
			var targetCollection = itemContext.Model;
			CollectionHelpers.ReplaceCollection(elementType, targetCollection, newContents);
		}

		/// <summary>
		/// For a row posted with IsNewRow, the id field's full name is set, so the nested bind of
		/// that field returns the posted id. The row is bound by its item type's binder from
		/// metadata with no model, so CreateModel creates it or returns the stored row of its id.
		/// The id name is reset even when binding throws, and a null result is still added.
		/// </summary>
		private void AddChildToCollection(ControllerContext controllerContext, ModelBindingContext bindingContext, ICollection<object> newContents, Type elementType, string prefix)
		{
			string itemKey = prefix + ".";
			bool isNew = bindingContext.ValueProvider.ContainsPrefix(itemKey + "IsNewRow");
			string idPropName = elementType.GetListIdPropertyName();

			string idPropFullName = itemKey + idPropName;
			object model;
			try
			{
				if (isNew)
				{
					_insertedIdName.Value = idPropFullName;
				}
				var propertyBinder = Binders.GetBinder(elementType);
				var itemContext = new ModelBindingContext
				{
					ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, elementType),
					ModelName = prefix,
					ModelState = bindingContext.ModelState,
					PropertyFilter = bindingContext.PropertyFilter,
					ValueProvider = bindingContext.ValueProvider
				};
				model = propertyBinder.BindModel(controllerContext, itemContext);
			}
			finally
			{
				_insertedIdName.Value = null;
			}
			newContents.Add(model);
		}

		/// <summary>
		/// Prefers the view repository when the container provides one; otherwise the plain
		/// repository creates the template with all its extenders.
		/// </summary>
		protected static object GetNewEntityWithExtenders<TEntity, TId>()
			where TEntity : class, IEntity<TId>
			where TId : IComparable<TId>, IEquatable<TId>
		{
			var modelRepository = IocContainer.Get<IViewRepository<TEntity, TId>>();
			return modelRepository != null
				? modelRepository.CreateNewTemplateWithAllExtenders(false)
				: IocContainer.Get<IRepository<TEntity, TId>>().CreateNewTemplateWithAllExtenders(false);
		}

		/// <summary>
		/// The entity type is the first generic argument of the EntityWithExtenders&lt;,&gt; base,
		/// and the id type is the argument of its Entity&lt;&gt; base; the lambda only names the
		/// generic method to call with them.
		/// </summary>
		protected static object GetNewEntityWithExtendersGeneric(Type modelType)
		{
			var extendersType = modelType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)).GetGenericArguments()[0];

			var idType = extendersType.GetGenericSubclassLike(typeof(Entity<>)).GetGenericArguments()[0];
			return GenericTools.CallGenericStaticMethod<object>(typeof(BaseConfigurableModelBinder),
				() => GetNewEntityWithExtenders<IEntity<int>, int>(),
				new[] { extendersType, idType }, null);
		}

		protected static object GetEntityWithExtenders<TEntity, TId>(TId id)
			where TEntity : class, IEntity<TId>
			where TId : IComparable<TId>, IEquatable<TId>
		{
			var modelRepository = IocContainer.Get<IViewRepository<TEntity, TId>>();
			return modelRepository != null
				? modelRepository.GetWithExtenders(id)
				: IocContainer.Get<IRepository<TEntity, TId>>().GetWithExtenders(id);
		}

		protected static object GetEntityWithExtendersGeneric(ModelBindingContext bindingContext, Type modelType)
		{
			// Same type arguments as in GetNewEntityWithExtendersGeneric.
			Type extendersType = modelType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)).GetGenericArguments()[0];
			Type idType = extendersType.GetGenericSubclassLike(typeof(Entity<>)).GetGenericArguments()[0];
			// An edit's card (the route's id posted as the entity's) is bound onto the stored entity, so that what the card
			// does not post (its details, a contact's phones, a profile's disabled kind) stays as stored: a view model's (not
			// stored: its controller maps it onto the stored entity) onto the view model of the stored entity; any other card
			// onto a new template. It is loaded with its details and relations: a refused card (its entity evicted)
			// is drawn again with them (a bank's identifiers and groups).
			// The route's id is lowercased (routes.LowercaseUrls): compared in any case, the stored entity is read by the posted id.
			var id = bindingContext.ValueProvider.GetValue("Entity.Id");
			object entityWithExtender = id?.AttemptedValue != null && string.Equals(id.AttemptedValue, bindingContext.ValueProvider.GetValue("id")?.AttemptedValue, StringComparison.OrdinalIgnoreCase)
				? typeof(ViewModels.IViewModel).IsAssignableFrom(extendersType)
					? ViewModels.ViewRepositoryHelper.GetWithExtenders(extendersType, id.ConvertTo(idType), EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)
					: RepositoryHelper.GetWithExtenders(extendersType, id.ConvertTo(idType), EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) : null;
			// The view model shares its stored entity's parts: that entity is evicted, so that no read before the save flushes what the card posts.
			if (entityWithExtender is ViewModels.IViewEntityWithExtenders view)
				IocContainer.Get<ISessionHelper>().Evict(view.Source.MasterEntity);
			// The stored entity keeps the extenders its card does not post (a part the card does not draw, a module's that the
			// licence does not enable): it holds its stored ones only, and an emptied one would be deleted.
			if (modelType.IsInstanceOfType(entityWithExtender))
				return entityWithExtender;
			// Reached only when nothing of modelType was loaded, for example when the posted ids
			// differ or none was posted.
			if (!modelType.IsInstanceOfType(entityWithExtender))
				entityWithExtender = GenericTools.CallGenericStaticMethod<object>(typeof(BaseConfigurableModelBinder),
					() => GetNewEntityWithExtenders<IEntity<int>, int>(), new[] { extendersType, idType }, null);
			// Applied to the new template only.
			RemoveEmptyExtenders(bindingContext, entityWithExtender);
			return entityWithExtender;
		}


		/// <summary>
		/// For the value at position i of the extenders dictionary, when nothing is posted under
		/// the extenders name followed by [i].Value.Id, the value is set to null. Example: keys A,
		/// B and C with only positions 0 and 2 posted clears B. The keys are copied to a list
		/// before any value changes.
		/// </summary>
		private static void RemoveEmptyExtenders(ModelBindingContext bindingContext, object entityWithExtender)
		{
			string extendersName = BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();
			string extIdPropName = extendersName + "[{0}].Value" + ".Id";

			PropertyInfo exIndPropInfo = entityWithExtender.GetType().GetProperty(extendersName);
			if (exIndPropInfo == null)
				return;

			IDictionary extDict = exIndPropInfo.GetValue(entityWithExtender, null) as IDictionary;
			if (extDict == null)
				return;

			var keys = extDict.Keys.OfType<Type>().Where((a, index) =>
				{
					var idVal = bindingContext.ValueProvider.ContainsPrefix(string.Format(Cult.Inv(), extIdPropName, index.ToStringInvariant()));
					return !idVal;
				}).ToList();
			foreach (var key in keys)
				extDict[key] = null;
		}


		/// <summary>
		/// Owner type of the item type of a generic list type.
		/// </summary>
		private static Type GetOwnerType(Type childType)
		{
			return ChildEntityHelper.GetChildOwnerType(childType.GetGenericArguments()[0]);
		}

		/// <summary>
		/// Walks from RootType along the dot-separated prefix, first cutting the part up to
		/// "].Value." when the root is an extender and using business types in place of view
		/// models. It returns null when a name is not a property (an indexed name such as Lines[0]
		/// is not). It then joins names from the end back to the nearest segment whose type is
		/// ownerType, leaving that segment out. Example: Order.Lines with Order as owner gives
		/// Lines, a last segment of the owner's type gives an empty string, and an owner that is
		/// never found gives the whole prefix.
		/// </summary>
		private string GetNestedParentPropertyName(
			Type ownerType,
			string prefix)
		{
			Type realType = RootType;
			if (EntityExtenderHelperEx.IsEntityExtender(realType))
				prefix = prefix.Substring(prefix.IndexOf("].Value.", StringComparison.Ordinal) + "].Value.".Length);

			var realParentTypes = new List<Type>();
			string[] propNames = prefix.Split('.');
			foreach (var propName in propNames)
			{
				PropertyInfo propInfo = realType.GetProperty(propName);
				if (propInfo == null)
					return null;
				realType = propInfo.PropertyType;
				if (realType.IsViewModel())
					realType = realType.GetBusinessModelType();
				realParentTypes.Add(realType);
			}

			var sb = PooledStringBuilder.Get(512);
			for (int index = realParentTypes.Count - 1; index >= 0; index--)
			{
				if (realParentTypes[index] == ownerType)
					break;
				if (sb.Length > 0)
					sb.Insert(0, ".");
				sb.Insert(0, propNames[index]);
			}
			return sb.GetStringAndRelease();
		}

		private object GetTableChildListPropertyValue(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			PropertyDescriptor propertyDescriptor,
			string prefix)
		{
			Type modelType = propertyDescriptor.PropertyType;
			// The owner type comes from the item type of the table property.
			Type ownerType = GetOwnerType(modelType);
			var propertyNameOfNearestOwner = GetNestedParentPropertyName(ownerType, prefix);
			// A stored entity's table takes its posted rows (the changed and the new ones) into its stored collection, a changed
			// row onto the stored item of its id: its other rows are kept and the collection stays the one NHibernate holds. A view model's
			// table that its entity has not (a correspondence table's Correspondences1) takes them into the view model's own.
			bool isStored = IsStored(bindingContext.Model);
			// For a table that is not stored and has a path, the rows go into the collection
			// reached from a new empty owner along that path, not into the bound model.
			object childListPropertyValue = isStored || propertyNameOfNearestOwner == null ? propertyDescriptor.GetValue(bindingContext.Model) : GetPropertyValueByOwner(ownerType, propertyNameOfNearestOwner);
			// Registered under the table's prefix, because its rows are bound through
			// AddChildToCollection and CreateModel must find the stored item of each posted id;
			// the entry is removed even when binding throws.
			if (isStored && childListPropertyValue is IEnumerable<IEntity> storedRows)
				_storedRows.Value[prefix] = storedRows;
			try
			{
				InitializeCollectionOfChilds(controllerContext, bindingContext, modelType, prefix,
											 childListPropertyValue as IEnumerable);
			}
			finally
			{
				_storedRows.Value.Remove(prefix);
			}
			return childListPropertyValue;
		}

		/// <summary>A stored entity, or a component (<see cref="Cmp"/>) of the stored entity being bound.</summary>
		private bool IsStored(object model) => (model as IEntity ?? (model is Cmp ? _entity.Value : null)) is IEntity entity && !entity.IsTransient();

		/// <summary>
		/// Reads TId from the IEntity&lt;TId&gt; interface the owner type implements.
		/// </summary>
		private static Type GetOwnerIdType(Type ownerType)
		{
			return
				ownerType.GetImplementedGenericInterface(typeof(
							 IEntity<>))
					 .GetGenericArguments()[0];
		}

		/// <summary>
		/// A null empty owner gives null; otherwise the value is read along the path from that new
		/// owner.
		/// </summary>
		private static object GetPropertyValueByOwner(Type ownerType, string propertyNameOfNearestOwner)
		{
			Type ownerIdType = GetOwnerIdType(ownerType);
			object owner = ViewRepositoryHelper.CreateEmptyEntity(ownerType, ownerIdType);
			if (owner == null)
				return null;

			return GetOwnerByFullPropertyName(owner, propertyNameOfNearestOwner);
		}

		/// <summary>
		/// Follows each dot-separated name and stops with null at the first missing value:
		/// Header.Lines reads owner.Header and then its Lines. An empty path names no property, so
		/// it gives null.
		/// </summary>
		private static object GetOwnerByFullPropertyName(object owner, string ownerPropertyName)
		{
			string[] names = ownerPropertyName.Split('.');
			if (names.Length == 0)
				return GetPropertyValueByName(owner, ownerPropertyName);
			object retObj = owner;
			foreach (var nm in names)
			{
				retObj = GetPropertyValueByName(retObj, nm);
				if (retObj == null)
					return null;
			}
			return retObj;
		}

		/// <summary>
		/// A null owner or an unknown property name gives null.
		/// </summary>
		private static object GetPropertyValueByName(object owner, string name)
		{
			PropertyInfo pi = owner?.GetType().GetProperty(name);
			return pi?.GetValue(owner, null);
		}

		/// <summary>
		/// Example: ("Lines", "3") gives Lines[3].
		/// </summary>
		internal static string CreateSubIndexName(string prefix, string index)
		{
			return DefaultModelBinder.CreateSubIndexName(prefix, index);
		}

		internal static string CreateSubPropertyName(string prefix, string propertyName)
		{
			return DefaultModelBinder.CreateSubPropertyName(prefix, propertyName);
		}

		internal static void GetIndexes(
			ModelBindingContext bindingContext,
			out bool stopOnIndexNotFound,
			out IEnumerable<string> indexes)
		{
			// Example: for Lines the posted field read is Lines.index.
			string subIndexKey = CreateSubPropertyName(bindingContext.ModelName, "index");

			var vl = bindingContext.ValueProvider.GetValue(subIndexKey);
			// A posted "index" field that converts to a string array switches to non-stop
			// mode with those values as candidates.
			var explicitIndexes = vl?.ConvertTo(typeof(string[])) as string[];
			if (explicitIndexes != null)
			{
				stopOnIndexNotFound = false;
				indexes = explicitIndexes;
				return;
			}
			stopOnIndexNotFound = true;
			indexes = GetZeroBasedIndexes();
		}

		/// <summary>
		/// Never ends, so callers must stop at the first index with nothing posted, as stop mode
		/// does.
		/// </summary>
		private static IEnumerable<string> GetZeroBasedIndexes()
		{
			int i = 0;
			while (true)
			{
				yield return i.ToStringInvariant();
				++i;
			}
			// ReSharper disable once IteratorNeverReturns
		}

		/// <summary>
		/// Adds the error only for a null value of a type that does not allow null, and only when
		/// the key has no error yet, so each key gets at most one such message.
		/// </summary>
		internal static void AddValueRequiredMessageToModelState(ControllerContext controllerContext, ModelStateDictionary modelState, string modelStateKey, Type elementType, object value)
		{
			if (value == null && !TypeExtensions.AllowsNullValue(elementType) && modelState.IsValidField(modelStateKey))
			{
				modelState.AddModelError(modelStateKey, GetValueRequiredResource(controllerContext));
			}
		}
		private static string GetValueRequiredResource(ControllerContext controllerContext)
		{
			return GetUserResourceString(controllerContext, "PropertyValueRequired") ?? DEFAULT_MODEL_BINDER_VALUE_REQUIRED;
		}

		/// <summary>
		/// Returns null when ResourceClassKey is empty, when there is no HttpContext, or when the
		/// resource is not a string.
		/// </summary>
		private static string GetUserResourceString(ControllerContext controllerContext, string resourceName)
		{
			string result = null;
			if (!string.IsNullOrEmpty(ResourceClassKey) && (controllerContext?.HttpContext != null))
			{
				result = controllerContext.HttpContext.GetGlobalResourceObject(ResourceClassKey, resourceName, CultureInfo.CurrentUICulture) as string;
			}
			return result;
		}

		/// <summary>
		/// Pairs each posted name[i].Value with the dictionary key at the same position among the
		/// posted entries; a key type implementing IViewModel&lt;T&gt; is replaced by T. Each value
		/// is bound with the value type's binder and metadata of that key type, and is added under
		/// its runtime type rather than the key. Example: keys A and B with Extenders[0].Value and
		/// Extenders[2].Value posted (explicit index) pair the first with A and the second with B.
		/// With no value bound, the dictionary is left as it was and null is returned.
		/// </summary>
		internal object UpdateExtentionDictionary(
			ControllerContext controllerContext,
			ModelBindingContext bindingContext,
			Type keyType,
			Type valueType)
		{
			bool stopOnIndexNotFound;
			IEnumerable<string> indexCandidates;
			GetIndexes(bindingContext, out stopOnIndexNotFound, out indexCandidates);
			var propertyBinder = Binders.GetBinder(valueType);

			var newContents = new List<KeyValuePair<object, object>>();
			int index = 0;
			foreach (string indexName in indexCandidates)
			{
				string dictionaryValueKey = CreateSubPropertyName(
					CreateSubIndexName(bindingContext.ModelName, indexName),
					"Value");
				if (!bindingContext.ValueProvider.ContainsPrefix(dictionaryValueKey))
				{
					if (stopOnIndexNotFound)
						break;
				}
				else
				{
					// Reads the key by counting every posted entry, so each form row pairs with
					// the dictionary key at the same position. Rows beyond the keys get no key.
					var extenderPairs = (bindingContext.Model as IDictionary<Type, IEntityExtender>)?.ToArray();
					Type keyValue = extenderPairs != null && index < extenderPairs.Length ? extenderPairs[index].Key : null;
					index++;
					if (keyValue != null)
					{
						// Finds the closed IViewModel<T> interface by its generic definition and
						// replaces the key with its business type.
						var impls = Array.Find(keyValue.GetInterfaces(), i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IViewModel<>));
						if (impls != null)
							keyValue = impls.IsGenericType ? impls.GetGenericArguments()[0] : null;
						if (keyValue != null)
						{
							var dictItemContext = new ModelBindingContext
							{
								ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, keyValue),
								ModelName = dictionaryValueKey,
								ModelState = bindingContext.ModelState,
								ValueProvider = bindingContext.ValueProvider
							};
							object newValue = propertyBinder.BindModel(controllerContext, dictItemContext);
							// A null value adds a required error under the value's key when the
							// value type does not allow null.
							AddValueRequiredMessageToModelState(controllerContext, bindingContext.ModelState,
																dictionaryValueKey, valueType, newValue);
							if (newValue != null)
							{
								var newItem = new KeyValuePair<object, object>(newValue.GetType(), newValue);
								newContents.Add(newItem);
							}
						}
					}
				}
			}

			if (newContents.Count == 0)
				return null;
			var targetCollection = bindingContext.Model;
			CollectionHelpers.ReplaceDictionary(keyType, valueType, targetCollection, newContents);
			return targetCollection;
		}
	}
}
