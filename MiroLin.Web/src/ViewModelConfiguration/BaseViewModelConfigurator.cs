using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Extensions;
using MiroLin.BL.NhibTune;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>
	/// Class uses in order to make possible to applay specific configuration to the properties of the class	
	/// </summary>
	/// <typeparam name="T">The type of the modelused to configurate</typeparam>
	public class BaseViewModelConfigurator<T> : IViewModelConfiguratorInternal, IViewModelConfiguratorWithCaptionId
	{
		#region Private fields

		/// <summary>
		/// The model class used for configurating
		/// </summary>
		private Type _mBusinessEntityType;

		/// <summary>
		/// Configuration for the model
		/// </summary>
		private ThreadLocal<ComplexTypeViewModelConfiguration> _mModelConfiguration;

		/// <summary>
		/// List with classes processed during configuring
		/// </summary>
		private IList<PropertyTypeInfo> _mProcessedTypes;

		/// <summary>
		/// The list with complytypes to retain for passing other layers
		/// </summary>
		private IList<Type> _mComplexTypesToRetain;

		/// <summary>
		/// Traverser
		/// </summary>
		private TypeTraverseHelper _mTypeTraverser;

		/// <summary>
		/// Returns additional page for extenders
		/// </summary>
		private Page _additionalInfoPage;

		#endregion

		#region Properties

		/// <summary>
		/// The type is resolved lazily and cached. It is always typeof(T).
		/// </summary>
		internal Type BusinessEntityType =>
			_mBusinessEntityType ?? (_mBusinessEntityType = typeof(T));

		/// <summary>
		/// Predicate to detect whether the buildein for insert model will used or for edit
		/// </summary>
		protected bool IsForInsert => ViewModelParameters.IsForInsert;

		/// <summary>
		/// Accessor to information if the (by deafult generated or build custom) model is already defined (to different ViewModel iherited from one)
		/// </summary>
		private bool IsViewModelAlreadyDefined { get; }

		/// <summary>
		/// Inheritance type used for descriptors when the model is already defined
		/// </summary>
		private ViewModelInheritanceType InheritanceType { get; }

		/// <summary>
		/// Disposable
		/// </summary>
		public void Dispose()
		{
			ClearModelConfiguration();
		}

		#endregion


		#region private methods


		/// <summary>
		/// Accessor to the model configuration of current viewmodel
		/// </summary>
		// ReSharper disable once UnusedMemberHierarchy.Global
		internal ThreadLocal<ComplexTypeViewModelConfiguration> ModelConfiguration =>
			_mModelConfiguration ?? (_mModelConfiguration =
				new ThreadLocal<ComplexTypeViewModelConfiguration>(
					() => new ComplexTypeViewModelConfiguration(BusinessEntityType)));
		private void ClearModelConfiguration()
		{
			// Disposing releases the configuration of every thread. After this, any access to
			// ModelConfiguration throws.
			_mModelConfiguration?.Dispose();
		}

		/// <summary>
		/// Sets model configuration (properties and inheritace level) constructed earlier
		/// </summary>
		/// <param name="configuration">Storage of model configuration information</param>
		public void SetModelConfiguration(ComplexTypeViewModelConfiguration configuration)
		{
			// This replaces the configuration only for the calling thread.
			ModelConfiguration.Value = configuration;
		}

		/// <summary>
		/// Accessor to the property meta data descriptors for current viewmodel
		/// </summary>
		public IList<PropertyMetadataDescriptor> PropertyiesDescriptors => ModelConfiguration.Value.PropertyiesDescriptors;


		/// <summary>
		///  List with classes processed during configuring
		/// </summary>
		private IList<PropertyTypeInfo> ProcessedTypes =>
			_mProcessedTypes ?? (_mProcessedTypes = new List<PropertyTypeInfo>());


		/// <summary>
		/// Accessor to the all model attributes: either custom or default
		/// </summary>
		protected IList<Attribute> ModelAttributes => ModelConfiguration.Value.Attributes;

		/// <summary>
		/// The list with complytypes to retain for passing other layers
		/// </summary>
		private IList<Type> ComplexTypesToRetain =>
			_mComplexTypesToRetain ?? (_mComplexTypesToRetain = new List<Type>());

		/// <summary>
		/// A copy is returned so callers cannot change the internal list.
		/// </summary>
		public IList<Type> GetComplexTypesToRetain() => ComplexTypesToRetain.ToList();

		/// <summary>
		/// Accessor to property traverser
		/// </summary>
		public TypeTraverseHelper TypeTraverser =>
			_mTypeTraverser ??
			(_mTypeTraverser =
				new TypeTraverseHelper(BusinessEntityType, PropertyiesDescriptors, ProcessedTypes, ComplexTypesToRetain,
					UseConventionRulesForProperty, ProcessExtenders));

		/// <summary>
		/// Ponter to the parameters of current viewmodel processing
		/// </summary>
		public BaseViewModelVariationParameters ViewModelParameters { get; private set; }

		/// <summary>
		/// sets ponter to the parameters of current viewmodel processing
		/// </summary>
		/// <param name="parameters">ViewMidelConfigurator's parameters</param>
		public void SetViewModelVariationParameters(BaseViewModelVariationParameters parameters)
		{
			ViewModelParameters = parameters;
		}
		#endregion
	
		#region Public members

		/// <summary>
		/// Uses system with conventions to apply common rules for processed model
		/// </summary>
		public void Apply()
		{
			// Order matters. Convention rules create the descriptors, custom display then adjusts
			// them, and only after that is the finished configuration published.
			UseConventionRulesForModel();
			InitializeCustomDisplay();
			StoreViewModelConfiguration();
		}

		/// <summary>
		/// Returns a Id from a model
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public virtual string GetCaptionId(object entity)
		{
			return String.Empty;
		}

		#endregion

		#region Protected members

		/// <summary>
		/// Applies custom rules for whole model if configurator supports that
		/// </summary>
		protected virtual void InitializeCustomDisplay()
		{
		}

		/// <summary>
		/// Attaches an attribute to the viewmodel
		/// </summary>
		/// <param name="attribute">attribute to be attached</param>
		protected void AddViewModelAttribute(Attribute attribute)
		{
			ModelAttributes.Add(attribute);
		}

		/// <summary>
		/// int.MaxValue as the page order places the additional info page after all other pages.
		/// </summary>
		protected Page AdditionalInfoPage =>
			_additionalInfoPage ?? (_additionalInfoPage = new Page(() => SR.AdditionalInfo, int.MaxValue));

		/// <summary>
		/// Determines whether or not viewmodel variation parameters the same as the one mentioned in configurator
		/// </summary>
		/// <param name="vmvParams"></param>
		/// <returns></returns>
		protected virtual bool IsVmVariationParamsTheSame(BaseViewModelVariationParameters vmvParams)
		{
			return ViewModelParameters == vmvParams;
		}

		#endregion

		/// <summary>
		/// Apples configuration rules to viewmodel and restore it into configurator internal collection
		/// </summary>
		private void StoreViewModelConfiguration()
		{
			var type = GetType();
			// The first configurator stored for a configurator type wins. Later Apply calls on
			// other instances of the same type only append retained types to their own
			// configuration.
			if (!ViewModelConfigurators.Configurators.ContainsKey(type))
			{
				// If another thread adds the key between the check and this call, TryAdd leaves
				// that entry in place and returns false.
				ViewModelConfigurators.Configurators.TryAdd(type, ModelConfiguration.Value);
			}

			// A copy is passed so later additions to ComplexTypesToRetain do not change what the
			// configuration already holds. Properties the custom display declared components (after
			// the traversal, e.g. a quotation place shown as a rate quote) are laid out as components
			// too, so their types are held as well.
			ModelConfiguration.Value.AddTypesToRetain(ComplexTypesToRetain.Concat(PropertyiesDescriptors
				.Where(d => d.GetAttributesOfType<CustomTypeAttribute>().Any(a => a.CustomType == CustomType.Component)).Select(d => d.PropertyType)).ToList());
		}

		/// <summary>
		/// Returns a custom viewmodel initialized with viewmodel variation parameters
		/// </summary>
		/// <param name="viewModelConfigurator">The custom viewmodel's configurator to retrive</param>
		/// <returns>Custom viewmodel</returns>
		protected IViewModelConfigurator GetCustomViewModelConfigurator(Type viewModelConfigurator)
		{
			return ViewModelFactory.GetEntityViewModel(new ViewModelData { ViewModelType = viewModelConfigurator, VMvParams = ViewModelParameters });
		}

		/// <summary>
		/// Specifies the configurator to current viewMEdlCOnfigurator when extending it
		/// </summary>
		/// <param name="pmd">Descriptor for property extending (property of the ViewModelConfigurator whose type has not been yet defined)</param>
		/// <param name="viewModelCongiguratorType">Descriptor of the custom configurator type iherited from BaseVMCOnfigurator (or null for autoselect the type)</param>
		protected void SetCustomViewModelConfigurator(PropertyMetadataDescriptor pmd, Type viewModelCongiguratorType = null)
		{
			//--Null check--
			if (pmd == null)
				throw new ArgumentNullException("pmd");

			// The prefix joins the owner path and the property name, for example "Order" and
			// "Customer" give "Order.Customer".
			AddViewModelAttribute(new ViewModelManagement.ViewModelAttributes.ViewModelPrefixAttribute(pmd.OwnerPropertyName + "." + pmd.PropertyName));

			if (viewModelCongiguratorType == null)
			{
				if (ViewModelConfigurators.ConfiguratorsTypes.TryGetValue(pmd.OwnerPropertyType, out var configuratorTypes))
				{
					// The list of configurator types is shared across threads, so it is read under
					// its own lock. When several configurators are registered, the first one is
					// used.
					lock (configuratorTypes)
						viewModelCongiguratorType = configuratorTypes.Count > 0 ? configuratorTypes[0] : null;
				}
				else if (pmd.OwnerPropertyType.IsEntityWithExtenders())
				{
					// For an entity with extenders, the configurator is looked up by the wrapped
					// main entity type, which is the first generic argument.
					var entityType = pmd.OwnerPropertyType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)).GetGenericArguments()[0];
					if (ViewModelConfigurators.ConfiguratorsTypes.TryGetValue(entityType, out configuratorTypes))
					{
						lock (configuratorTypes)
							viewModelCongiguratorType = configuratorTypes.Count > 0 ? configuratorTypes[0] : null;
					}
				}
			}

			// Without a configurator, only the prefix attribute stays and nothing is merged.
			if (viewModelCongiguratorType == null)
				return;
			// Disposing the nested configurator releases its thread-local configuration once the
			// merge is done. If the cast yields null, the using block skips disposal.
			using (var vmConfiguratorInternal = GetCustomViewModelConfigurator(viewModelCongiguratorType) as IViewModelConfiguratorInternal)
			{
				ModelConfiguration.Value.Merge(ViewModelFactory.GetViewModelConfigurationTypeFrom(vmConfiguratorInternal), pmd.OwnerPropertyName);
			}
		}

		#region Private members

		private void UseConventionRulesForModel()
		{
			// Entries left over from an earlier traversal would make every complex property look
			// cyclic on a repeated Apply, so the list is emptied first.
			ProcessedTypes.Clear();
			TypeTraverser.Traverse();
		}

		private void UseConventionRulesForProperty(PropertyDescriptor propDescriptor, String ownerPropertyName, Type ownerPropertyType)
		{
			UseRuleForAllProperties(propDescriptor, ownerPropertyName, ownerPropertyType);
		}

		public virtual PropertyMetadataDescriptor UseRuleForAllProperties(PropertyDescriptor propDescriptor, String ownerPropertyName, Type ownerPropertyType)
		{
			//--Null check--
			if (propDescriptor == null)
				throw new ArgumentNullException("propDescriptor");
			//--Null check--
			if (ownerPropertyType == null)
				throw new ArgumentNullException("ownerPropertyType");

			var propertyType = propDescriptor.PropertyType;
			// The model helper is resolved from the container on every call.
			var modelHelper = IocContainer.Get<IModelHelper>();
			var ownerPropertyEntityType = GetEntityFromVmType(ownerPropertyType);
			var model = Define(new PropertyMetadata { PropertyName = propDescriptor.Name, PropertyType = propertyType, OwnerPropertyName = ownerPropertyName, OwnerPropertyType = ownerPropertyType })
				.SetSingleSelectLookup(propertyType, propertyType.IsSingleSelectLookup())
				.SetMultiSelectLookup(propertyType, propertyType.IsMultiSelectLookup())
				.SetTreeView(propertyType, propertyType.IsTreeViewEntityProperty())
				.SetHiddenInput(false, IsPropertyToHide(propDescriptor, ownerPropertyEntityType, modelHelper))
				.SetDisabled(IsPropertyReadOnly(propDescriptor, ownerPropertyEntityType, modelHelper), false)
				.SetBusinessDisabled()
				.SetDropDownListEntity(propertyType, propertyType.IsListEntityProperty() && !propertyType.IsSingleSelectLookup())
				.SetFlagsEnum(propertyType.IsFlagsEnum())
				.SetDefaultNullDisplayValue("-")
				.SetToSkip(IsPropertyDoToBeSkipped(propDescriptor, ownerPropertyEntityType))
				.SetExcludedFromBatchUpdate(IsPropertyToExclude(ownerPropertyName, propDescriptor.Name));

			// Extenders are left out so that only the main entity shows the activable fields.
			// Those fields go onto the additional info page under their localized captions.
			if (!ownerPropertyEntityType.IsEntityExtender() && ownerPropertyEntityType.IsEntityActivable() && IsActivableProperty(propDescriptor))
			{
				model.SetPageToGroup(new PageGroup(0), AdditionalInfoPage);
				if (IsProperty(propDescriptor, PropertyNameActivableActive))
					model.SetDisplayName(MiroLin.BL.SR.Activable_Active);
				else if (IsProperty(propDescriptor, PropertyNameActivableCloseDate))
					model.SetDisplayName(MiroLin.BL.SR.Activable_CloseDate);
			}

			if (propertyType.IsTextBox())
				model.SetAdditionalHtmlAttributes(new { @class = "form-control input-block text-box" },
					AdditionType.AddToExisting);
			// A controller parameter prefix is applied only when one is set.
			if (ViewModelParameters.ControllerParameterNamePrefix != null)
				model.SetFieldsPrefix(ViewModelParameters.ControllerParameterNamePrefix);

			return model;
		}

		private bool IsPropertyToExclude(String ownerPropertyName, String name)
		{
			if (typeof(T).IsEntityWithExtenders())
			{
				if (!String.IsNullOrWhiteSpace(ownerPropertyName))
				{
					// When T wraps extenders, names in the entity configuration are relative to
					// the main entity. So "Entity" itself becomes no owner, and "Entity.Address"
					// becomes "Address".
					if (String.CompareOrdinal(ownerPropertyName, PropertyNameEntity) == 0)
					{
						ownerPropertyName = null;
					}
					else if (ownerPropertyName.StartsWith(PropertyNameEntity + ".", StringComparison.Ordinal))
					{
						ownerPropertyName = ownerPropertyName.Substring(PropertyNameEntity.Length + 1);
					}
				}
			}
			// For example, owner "Address" and name "City" give "Address.City". With no owner, the
			// bare name is used.
			var fullPropertyName = (String.IsNullOrWhiteSpace(ownerPropertyName))
				? name
				: String.Concat(ownerPropertyName, ".", name);
			// An explicit exclusion attribute, found either in the entity configuration or in
			// attributes on T, always excludes the property.
			if ((EntityConfiguration?.HasPropertyAttribute<ExcludePropertyFromBatchUpdateAttribute>(fullPropertyName) ?? false) || EntityConfigurationAttribute.HasPropertyAttribute<T, ExcludePropertyFromBatchUpdateAttribute>(fullPropertyName))
				return true;
			var isIncludedToBatchUpdateExplicitly = EntityConfiguration?.HasEntityAttribute<IncludeToBatchUpdateExplicitAttribute>() ?? false;
			// When the entity opts in explicitly, every property without its own include attribute
			// is excluded. Without that opt-in, nothing reaching this line is excluded.
			return isIncludedToBatchUpdateExplicitly && !EntityConfiguration.HasPropertyAttribute<IncludePropertyToBatchUpdateAttribute>(fullPropertyName);
		}

		private bool IsPropertyDoToBeSkipped(PropertyDescriptor propDescriptor, Type ownerPropertyType)
		{
			var skip =
				ownerPropertyType.IsEntityExtender() && IsMasterPeoprty(propDescriptor.Name) ||
				IsProperty(propDescriptor, ChildEntityHelper.GetChildOwnerPropertyName()) ||
				(propDescriptor.ComponentType.IsViewModel() &&
				 (IsProperty(propDescriptor, "Default") ||
				  IsProperty(propDescriptor, "Owner") ||
				  IsProperty(propDescriptor, "UseVMValidationOnModelBind") ||
				  IsProperty(propDescriptor, "WithExtenders")));
			return skip;
		}

		private bool IsMasterPeoprty(string propertyName)
		{
			return String.CompareOrdinal(propertyName, PropertyNameMaster) == 0;
		}

		private static bool IsProperty(PropertyDescriptor propDescriptor, String propertyName)
		{
			if (propDescriptor == null)
				throw new ArgumentNullException("propDescriptor");
			return propDescriptor.Name.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase);
		}

		private bool IsIdProperty(PropertyDescriptor propDescriptor)
		{
			return IsProperty(propDescriptor, PropertyNameId);
		}

		private bool IsActivableProperty(PropertyDescriptor propDescriptor)
		{
			return IsProperty(propDescriptor, PropertyNameActivableActive) ||
			       IsProperty(propDescriptor, PropertyNameActivableCloseDate);
		}


		private static Type GetEntityFromVmType(Type vmType)
		{
			// A view model type implementing IViewModel<> derives from its entity, so the base
			// type is used for the entity-based rules.
			return vmType.IsInstanceOfGenericInterface(typeof(IViewModel<>)) ? vmType.BaseType : vmType;
		}

		private bool IsPropertyToHide(PropertyDescriptor propDescriptor, Type ownerPropertyType, IModelHelper modelHelper)
		{
		    // The Id is hidden only when the store generates it. Version and child-owner
		    // properties are always hidden.
		    var hide = (IsIdProperty(propDescriptor) && modelHelper.IsEntityIdAutoGenerated(ownerPropertyType)) ||
		               IsProperty(propDescriptor, PropertyNameVer) ||
                       IsProperty(propDescriptor, ChildEntityHelper.GetChildOwnerPropertyName());
			return hide;
		}

		private bool IsPropertyReadOnly(PropertyDescriptor propDescriptor, Type ownerPropertyType, IModelHelper modelHelper)
		{
			// Activable flags and the predefined marker are read-only. A user-assigned Id is
			// read-only only when editing, so it can still be entered on insert.
			var ro = (ownerPropertyType.IsEntityActivable() && IsActivableProperty(propDescriptor)) ||
			      (ownerPropertyType.IsImplementInterface(typeof(IHasPredefined)) &&
			      IsProperty(propDescriptor, "IsPredefined")) ||
				  (!IsForInsert && IsIdProperty(propDescriptor) && !modelHelper.IsEntityIdAutoGenerated(ownerPropertyType));
			return ro;
		}

		private void ProcessExtenders(ICustomTypeDescriptor typeDescriptor, String propertyName, Type ownerType)
		{
			// Owners that expose an enumerable dynamic property descriptor are not searched for
			// extenders.
			if (typeDescriptor == null || EntityCustomTypeDescriptor.GetProperties(ownerType).OfType<PropertyDescriptor>().Any(pd => pd.GetType() == typeof(EnumerableDynamicPropertyDescriptor)))
				return;

			if (!TryGetEntityWithExtendersTypes(ownerType, out var extenderTypes))
				return;
			Array.ForEach(extenderTypes, TraverseForExtender);
		}

		/// <summary>
		/// Extracts mediator types from entity type
		/// </summary>
		/// <param name="ownerType">Main/footer/master entity type</param>
		/// <param name="extenderTypes">types of mediators</param>
		/// <returns>Found mediators for specified entity type</returns>
		protected virtual bool TryGetEntityWithExtendersTypes(Type ownerType, out Type[] extenderTypes)
		{
			extenderTypes = null;
			if (!TryGetExtendersTypes(ownerType, out var mediators))
				return false;
			extenderTypes = new Type[mediators.Length];
			var i = 0;
			foreach (var mediator in mediators)
			{
				// A registered view model type is preferred over the raw extender type, so the
				// extender is configured through its view model.
				extenderTypes[i++] = IocContainerExt.TryGetViewModelForType(mediator, out var mediatorViewModel)? mediatorViewModel.GetType(): mediator;
			}

			return true;
		}

		/// <summary>
		/// Extracts mediator types from entity with extenders type
		/// </summary>
		/// <param name="entityWithExtendersType">Main/footer entity type</param>
		/// <param name="extenderTypes">types of mediators</param>
		/// <returns>Found mediators for specified entityExtenders type</returns>
		protected bool TryGetExtendersTypes(Type entityWithExtendersType, out Type[] extenderTypes)
		{
			extenderTypes = null;
			// Only closed generic entity-with-extenders types carry a main type. Anything else
			// yields false with a null array.
			if (entityWithExtendersType == null || !entityWithExtendersType.IsEntityWithExtendersOrBase() || !entityWithExtendersType.IsGenericType)
				return false;

			var mainType = entityWithExtendersType.GetGenericArguments()[0];
			if (mainType.IsViewModel())
				mainType = mainType.GetBusinessModelType();

			extenderTypes = MappingConvention.GetExtendesTypes(mainType).ToArray();
			// An empty extender list is reported as false, the same as no extenders.
			return extenderTypes.Length != 0;
		}

		private void TraverseForExtender(Type propertyType)
		{
			TraverseForExtention(propertyType);
		}

		private void StartExtenderProcess(Type extenderType)
		{
			// Extenders can be processed before any parameters were set, so a default parameter
			// object is created to carry the current extender type.
			if (ViewModelParameters == null)
				ViewModelParameters = new BaseViewModelVariationParameters();
			ViewModelParameters.CurrentOwnedExtenderType = extenderType;
		}

		private void EndExtenderProcess()
		{
			ViewModelParameters.CurrentOwnedExtenderType = null;
		}

		private void TraverseForExtention(Type extenderType)
		{
			if (!ViewModelConfigurators.ExtConfiguratorsTypes.TryGetValue(extenderType, out var configuratorType))
			{
				return;
			}

			// CurrentOwnedExtenderType is set while the extender configurator is built, and the
			// finally block clears it even if building throws. Otherwise the next property would
			// be treated as owned by that extender.
			StartExtenderProcess(extenderType);
			try
			{
				using (var configurator = GetCustomViewModelConfigurator(configuratorType))
				{
					ModelConfiguration.Value.AddExtender(extenderType, ViewModelFactory.GetViewModelConfigurationTypeFrom(configurator));
					AddExtenderProperties(configurator);
				}
			}
			finally
			{
				EndExtenderProcess();
			}
		}

		/// <summary>
		/// Create default extender properties
		/// </summary>
		/// <param name="viewModelConfigurator">vm of exted, mediator configuration</param>
		protected virtual void AddExtenderProperties(IViewModelConfigurator viewModelConfigurator)
		{
		}

		/// <summary>
		/// Returns already defined property descriptore
		/// </summary>
		/// <param name="propertyMetadata">Information about the property which correspondent descriptor we looking for</param>
		/// <returns>fOund descriptor</returns>
		private PropertyMetadataDescriptor GetPropertyMetadataDescriptorBy(PropertyMetadata propertyMetadata)
		{
			return
				PropertyiesDescriptors.FirstOrDefault(
					pd => pd.IsCorrespondTo(propertyMetadata));
		}

		private bool IsCustomComplexType(string propertyName, Type propertyType, string ownerName, Type ownerType)
		{
			// The Entity property of an extenders wrapper is always treated as complex, whatever
			// its descriptor says.
			if (ownerType.IsEntityWithExtenders() && string.Equals(propertyName, PropertyNameEntity, StringComparison.InvariantCultureIgnoreCase))
				return true;
			var found = GetPropertyMetadataDescriptorBy(new PropertyMetadata { PropertyName = propertyName, PropertyType = propertyType, OwnerPropertyName = ownerName, OwnerPropertyType = ownerType });
			return found?.GetAttributesOfType<ComplexPropertyAttribute>().FirstOrDefault() != null;
		}
		#endregion

		/// <summary>
		/// Returns a property metadata descriptor info by coresponding property name on viewmodel/originM
		/// </summary>
		/// <param name="propertyMetadata"></param>
		/// <returns></returns>
		protected PropertyMetadataDescriptor Define(PropertyMetadata propertyMetadata)
		{
			// A property already defined (by the traversal's conventions) is returned, so the custom
			// display adds to its settings: its type is in ProcessedTypes by then, which would make a
			// complex property (a set, a component) look cyclic and leave it off the card. Only a
			// cyclic property not yet defined gets a descriptor in the exclude list.
			var found = GetPropertyMetadataDescriptorBy(propertyMetadata);
			if (found != null)
				return found;
			var isCyclicTypeDefinition = IsCyclicTypeDefinition(propertyMetadata);
			// When the view model is already defined, descriptors use its inheritance type.
			// Otherwise they use the plain view model inheritance.
			var inheritanceType = IsViewModelAlreadyDefined ? InheritanceType : ViewModelInheritanceType.LastWinUnion;
			var model = new PropertyMetadataDescriptor(propertyMetadata, inheritanceType);
			
			if (isCyclicTypeDefinition)
			{
				// An excluded descriptor is not added to ProcessedTypes, so it never makes a later
				// property look cyclic.
				ModelConfiguration.Value.AddExcludePropertyDescriptor(model);
			}
			else
			{
				ModelConfiguration.Value.AddPropertyDescriptor(model);
				// add info about the property for DEFINE stack for detection cyclic graph
				ProcessedTypes.Add(new PropertyTypeInfo(propertyMetadata.OwnerPropertyName, model.PropertyType));
			}

			return model;
			
		}

		/// <summary>
		///  для последовательного определения порядка полей 
		/// </summary>
		/// <returns>текущий иит+1</returns>
		private int _num = 0;
		/// <summary>
		/// Indexes are per configurator instance and start at 0, so order follows the sequence of
		/// DefineOrdered calls.
		/// </summary>
		protected int GetIndex()
		{
			return _num++;
		}

		public PropertyMetadataDescriptor DefineOrdered<TPropertyType>(Expression<Func<T, TPropertyType>> getPropertyExpression)
		{
			var propMetadata = PropertyHelper.GetPropertyMetadata(getPropertyExpression);
			var pmd = Define(propMetadata);
			// An order that was already set is kept, so redefining a property does not consume a
			// new index.
			if (!pmd.GetAttributesOfType<PropertyOrderAttribute>().Any())
			{
				var order = GetIndex();
				PropertyOrderPropertyDescriptor.SetPropertyOrder(pmd, order);
			}
			return pmd;
		}

		public PropertyMetadataDescriptor Define<TPropertyType>(Expression<Func<T, TPropertyType>> getPropertyExpression)
		{
			// e => e.Entity.Rows.Select(r => r.Field) defines the field of the collection's rows, as DefineChildItem does.
			if (getPropertyExpression.Body is MethodCallExpression select && select.Method.DeclaringType == typeof(Enumerable) && select.Method.Name == nameof(Enumerable.Select))
			{
				var itemTypes = select.Method.GetGenericArguments();
				var rows = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeof(T), typeof(IEnumerable<>).MakeGenericType(itemTypes[0])), select.Arguments[0], getPropertyExpression.Parameters);
				return (PropertyMetadataDescriptor)typeof(BaseViewModelConfigurator<T>).GetMethod(nameof(DefineChildItem)).MakeGenericMethod(itemTypes).Invoke(this, new object[] { rows, select.Arguments[1] });
			}
			var propMetadata = PropertyHelper.GetPropertyMetadata(getPropertyExpression);
			return Define(propMetadata);
		}


		public string PropertyNameId { get; set; } = "Id";
		public string PropertyNameVer { get; set; } = "Ver";
		public string PropertyNameEntity { get; set; } = "Entity";
		public string PropertyNameMaster { get; set; } = "Master";
		public string PropertyNameActivableActive { get; set; } = "Active";
		public string PropertyNameActivableCloseDate { get; set; } = "CloseDate";

		protected IEntityConfiguration EntityConfiguration { get; } = EntityConfigurationHelper.GetConfiguration(typeof(T));

		protected string GetCaptionIdFromEntity(Expression<Func<T, object>> getPropertyExpression, object entity)
		{
			var captionIdString = string.Empty;
			var name = new PropertyPathInfo(getPropertyExpression);
			var value = name.GetPropertyValueForEntityObject(entity, false);
			// Default values of value types, such as 0 or false, give an empty caption rather than
			// "Id=0".
			if (value is ValueType && Activator.CreateInstance(value.GetType()).Equals(value))
				return captionIdString;
			// For example, property "Id" with value 5 gives "Id=5". A null value gives an empty
			// string.
			var captionId = value != null ? value.ToString().Insert(0, name.PropertyName + "=") : null;
			return captionId ?? string.Empty;
		}

		public string LambdaToString<TPropertyType>(Expression<Func<T, TPropertyType>> expression)
		{
			if (expression == null) throw new ArgumentNullException(nameof(expression));

			// For example, "x => x.Address.City" has the body text "x.Address.City", which becomes
			// "Address_City". The cast below throws if the body is not a member access.
			var expr = expression.Body.ToString();
			expr = expr.Remove(0, expr.IndexOf('.') + 1).Replace('.', '_');
			var property = (PropertyInfo)((MemberExpression)expression.Body).Member;
			if (property.PropertyType.IsSingleSelectLookup())
			{
				expr += "_SSL_Id";
			}
			return expr;
		}

		/// <summary>
		/// Возвращает строковое представление для подчиненных полей
		/// </summary>
		/// <typeparam name="TItemType"></typeparam>
		/// <typeparam name="TFieldType"></typeparam>
		/// <param name="getChildExpression">Ведущая коллекция</param>
		/// <param name="getChildItemExpression">Поле иден. коллекции</param>
		/// <returns>Без имени класса, с заменой "." на "_"</returns>
		public string LambdaWithChildToString<TItemType, TFieldType>(Expression<Func<T,IEnumerable<TItemType>>> getChildExpression, Expression<Func<TItemType, TFieldType>> getChildItemExpression)
		{
			if (getChildExpression == null) 
				throw new ArgumentNullException(nameof(getChildExpression));
			if (getChildItemExpression == null) 
				throw new ArgumentNullException(nameof(getChildItemExpression));

			var expr = getChildExpression.Body.ToString();
			expr = expr.Remove(0, expr.IndexOf('.') + 1);
			var exprChild = getChildItemExpression.Body.ToString();
			// The leading dot of the item path is kept. "x.Items" with "i.Name" gives
			// "Items_#_.Name".
			exprChild = exprChild.Remove(0, exprChild.IndexOf('.'));
			expr = expr + "_#_" + exprChild;
			var property = (PropertyInfo)((MemberExpression)getChildItemExpression.Body).Member;
			if (property.PropertyType.IsSingleSelectLookup())
			{
				expr += "_SSL_Id";
			}
			return expr;
		}

		/// <summary>
		/// Определяет поля таблицы
		/// </summary>
		/// <typeparam name="TItemType">Ссылка на таблицу</typeparam>
		/// <typeparam name="TFieldType">Ссылка на свойство</typeparam>
		/// <param name="getTableExpression">Таблица</param>
		/// <param name="getTableFieldExpression">поле иден. коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor DefineTableField<TItemType,TFieldType>(Expression<Func<T,IEnumerable<TItemType>>> getTableExpression, Expression<Func<TItemType,TFieldType>> getTableFieldExpression)
		{
			var tableMetadata = PropertyHelper.GetPropertyMetadata(getTableExpression);
			var itemMetadata = PropertyHelper.GetPropertyMetadata(getTableFieldExpression);
			
			var tableMd = Define(tableMetadata);
			var tableItemMd = tableMd.AdditionalValues;
			// For example, an item owner path "Address.City" and property "Zip" give
			// "Address__City__Zip".
			var tableFieldName = String.IsNullOrWhiteSpace(itemMetadata.OwnerPropertyName) ? itemMetadata.PropertyName : 
				 itemMetadata.OwnerPropertyName.Replace(".","__")+"__"+itemMetadata.PropertyName;
			tableItemMd["FieldName"] = tableFieldName;
			return tableMd;
		}

		/// <summary>
		/// получает дискриптор для пдчиненного поля
		/// </summary>
		/// <typeparam name="TItemType">Ссылка на таблицу</typeparam>
		/// <typeparam name="TFieldType">Ссылка на свойство</typeparam>
		/// <param name="getTableExpression">Таблица</param>
		/// <param name="getTableFieldExpression">поле иден. коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor GetTableFieldDescriptor<TItemType, TFieldType>(Expression<Func<T, IEnumerable<TItemType>>> getTableExpression, Expression<Func<TItemType, TFieldType>> getTableFieldExpression)
		{
			var tableMetadata = PropertyHelper.GetPropertyMetadata(getTableExpression);
			var itemMetadata = PropertyHelper.GetPropertyMetadata(getTableFieldExpression);
			
			return GetPropertyMetadataDescriptorBy(
				new PropertyMetadata
				{
					PropertyName = itemMetadata.PropertyName,
					PropertyType = itemMetadata.PropertyType,
					OwnerPropertyName = String.IsNullOrWhiteSpace(tableMetadata.OwnerPropertyName) ? tableMetadata.PropertyName : string.Join(".", tableMetadata.OwnerPropertyName, tableMetadata.PropertyName),
					OwnerPropertyType = tableMetadata.PropertyType.GetGenericArguments()[0]
				});			
		}

		/// <summary>
		/// Определяет поля таблицы
		/// </summary>
		/// <typeparam name="TItemType">Ссылка на таблицу</typeparam>
		/// <typeparam name="TFieldType">Ссылка на свойство</typeparam>
		/// <param name="getTableExpression">Таблица</param>
		/// <param name="getTableFieldExpression">поле иден. коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor DefineOrderedTableField<TItemType, TFieldType>(Expression<Func<T, IEnumerable<TItemType>>> getTableExpression, Expression<Func<TItemType, TFieldType>> getTableFieldExpression)
		{
			PropertyMetadataDescriptor pmd = DefineTableField(getTableExpression, getTableFieldExpression);
			if (!pmd.GetAttributesOfType<PropertyOrderAttribute>().Any())
			{
				var order = GetIndex();
				PropertyOrderPropertyDescriptor.SetPropertyOrder(pmd, order);
			}
			return pmd;
		}


		/// <summary>
		/// Определяет свойство Item'а ведомой коллекции
		/// </summary>
		/// <typeparam name="TFieldType">Тип свойства</typeparam>
		/// <typeparam name="TItemType">тип элемента иден. коллекции</typeparam>
		/// <param name="getChildExpression">Ведущая коллекция</param>
		/// <param name="getCildItemExpression">Поле иден. коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor DefineChildItem<TItemType, TFieldType>(Expression<Func<T, IEnumerable<TItemType>>> getChildExpression, Expression<Func<TItemType, TFieldType>> getCildItemExpression)
		{
			var childMetadata = PropertyHelper.GetPropertyMetadata(getChildExpression);
			var fieldMd = PropertyHelper.GetPropertyMetadata(getCildItemExpression);
			
			var ownerName = fieldMd.OwnerPropertyName;
			// The item owner path is the collection path plus any nested owner path. For example,
			// "Orders" and "Customer" give "Orders.Customer".
			fieldMd.OwnerPropertyName = childMetadata.OwnerPropertyName +
			                            (String.IsNullOrWhiteSpace(childMetadata.OwnerPropertyName) ? String.Empty : ".") +
			                            childMetadata.PropertyName + (String.IsNullOrWhiteSpace(ownerName) ? String.Empty : ".") +
			                            ownerName;
			//Обновить информацию о  типе клиектора для рук описаний только на верхнем  уровне вложенности
			//источник данных  - содержащий на выше по цепочке наверх владельцу
			if (String.IsNullOrWhiteSpace(ownerName))
				fieldMd.OwnerPropertyType = childMetadata.PropertyType.IsGenericType ? childMetadata.PropertyType.GetGenericArguments()[0] : childMetadata.PropertyType;
			var propDescr = Define(fieldMd);
			var type = typeof(TItemType);
			// The item type is recorded once, so it can be passed on to other layers.
			if (!ComplexTypesToRetain.Contains(type))
				ComplexTypesToRetain.Add(type);
			return propDescr;
		}

		/// <summary>
		/// Определяет свойство Item'а ведомой коллекции
		/// </summary>
		/// <typeparam name="TFieldType">Тип свойства</typeparam>
		/// <typeparam name="TItemType">тип элемента иден. коллекции</typeparam>
		/// <param name="getChildExpression">Ведущая коллекция</param>
		/// <param name="getCildItemExpression">Поле иден. коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor DefineOrderedChildItem<TItemType, TFieldType>(Expression<Func<T, IEnumerable<TItemType>>> getChildExpression, Expression<Func<TItemType, TFieldType>> getCildItemExpression)
		{
			PropertyMetadataDescriptor pmd = DefineChildItem(getChildExpression, getCildItemExpression);
			if (!pmd.GetAttributesOfType<PropertyOrderAttribute>().Any())
			{
				var order = GetIndex();
				PropertyOrderPropertyDescriptor.SetPropertyOrder(pmd, order);
			}
			return pmd;
		}

		/// <summary>
		/// Определяет поля таблицы для свойств иден. таблицы в ведомой коллекции
		/// </summary>
		/// <typeparam name="TChild1Item">Тип таблицы</typeparam>
		/// <typeparam name="TChild2Item">Тип ведомой коллекции</typeparam>
		/// <typeparam name="TFieldType">Тип поля оределяемого свойства</typeparam>
		/// <param name="child1Expression">Ведущая коллекция (таблица)</param>
		/// <param name="child2Expression">Ведомая коллекция</param>
		/// <param name="propertyExpression">Свойство элемента ведомой коллекции</param>
		/// <returns></returns>
		public PropertyMetadataDescriptor DefineChildTableField<TChild1Item, TChild2Item,TFieldType>(Expression<Func<T, IEnumerable<TChild1Item>>> child1Expression, Expression<Func<TChild1Item, IEnumerable<TChild2Item>>> child2Expression, Expression<Func<TChild2Item, TFieldType>> propertyExpression)
		{
			var child1Metadata = PropertyHelper.GetPropertyMetadata(child1Expression);
			var child2Metadata = PropertyHelper.GetPropertyMetadata(child2Expression);
			var fieldMd = PropertyHelper.GetPropertyMetadata(propertyExpression);
			
			var ownerName = child2Metadata.OwnerPropertyName;
			child2Metadata.OwnerPropertyName = child1Metadata.OwnerPropertyName +
			                                  (String.IsNullOrWhiteSpace(child1Metadata.OwnerPropertyName) ? String.Empty : ".") +
			                                  child1Metadata.PropertyName + (String.IsNullOrWhiteSpace(ownerName) ? String.Empty : ".") +
			                                  ownerName;
			//Обновить информацию о  типе клиектора для рук описаний только на верхнем  уровне вложенности
			//источник данных  - содержащий на выше по цепочке наверх владельцу
			if (String.IsNullOrWhiteSpace(ownerName))
				child2Metadata.OwnerPropertyType = child1Metadata.PropertyType.IsGenericType ? child1Metadata.PropertyType.GetGenericArguments()[0] : child1Metadata.PropertyType;
			
			var tableMd = Define(child2Metadata);
			
			var fieldName = String.IsNullOrWhiteSpace(fieldMd.OwnerPropertyName) ? fieldMd.PropertyName :
				fieldMd.OwnerPropertyName.Replace(".", "__") + "__" + fieldMd.PropertyName;
			tableMd.AdditionalValues["FieldName"] = fieldName;
			return tableMd;
		}

		public PropertyMetadataDescriptor DefineDependancy<TPropertyType, TLinkedToPropertyType>(Expression<Func<T, TPropertyType>> getPropertyExpression, Expression<Func<T, TLinkedToPropertyType>> getLinkedToPropertyExpression)
		{
			var descriptor = this.Define(getPropertyExpression);
			return this.Define(getLinkedToPropertyExpression);
		}

		#region propertyDescr

		private static PropertyDescriptor GetPropertyDescriptorBy(PropertyMetadata propertyMetadata)
		{
			var ownerType = propertyMetadata.OwnerPropertyType;
			// Without a type descriptor for the owner, no property descriptor is returned, and the
			// complex-type check falls back to the defined descriptors.
			if (TypeDescriptor.GetProvider(ownerType).GetTypeDescriptor(ownerType) == null)
				return null;
			var properties = EntityCustomTypeDescriptor.GetProperties(ownerType);
			return properties.Find(propertyMetadata.PropertyName, true);
		}

		#region cyclic def
		//процесс определения типа комплексного свойства приводит к потенциальному бесконечному циклу
		//      в случае если два типа содержат друг-на-друга ссылки
		//      например : UserProductSmsRequest -> ProductSmsRequest ->  UserProductSmsRequest

		private bool IsCyclicTypeDefinition(PropertyMetadata propertyMetadata)
		{
			var propDesc = GetPropertyDescriptorBy(propertyMetadata);
			return IsCyclicTypeDefinition(propDesc, propertyMetadata);

		}

		private bool IsCyclicTypeDefinition(PropertyDescriptor propDesc, PropertyMetadata propertyMetadata)
		{
			var type = propertyMetadata.PropertyType;
			var isComplexType = IsComplexType(propDesc, propertyMetadata);
			var pti = new PropertyTypeInfo(propertyMetadata.OwnerPropertyName, type);
			// A property whose type is the configured entity itself always counts as cyclic. Any
			// other property counts only if its type is complex and the same owner path and type
			// pair was already recorded in ProcessedTypes during this traversal. A set (a multi-select
			// lookup or a tree view holds the ids of the entities it selects, as a single-select
			// lookup holds one; a table its rows, two tables of the same rows under one owner) is never a cycle (the traversal's own define of the set would
			// make the custom display's define of it look cyclic).
			return BusinessEntityType == type || (isComplexType && !type.IsMultiSelectEntityProperty() && ProcessedTypes.Contains(pti));
		}

		private bool IsComplexType(PropertyDescriptor propDesc, PropertyMetadata propertyMetadata)
		{
			var type = propertyMetadata.PropertyType;
			// A type counts as complex only when it is complex in itself and is also marked as a
			// custom complex property, either by its descriptor or by an already defined
			// ComplexPropertyAttribute.
			return type.IsComplexType() && ((propDesc != null && propDesc.IsCustomComplexType(out _)) ||
											IsCustomComplexType(propertyMetadata.PropertyName, type, propertyMetadata.OwnerPropertyName, propertyMetadata.OwnerPropertyType));
		}

		#endregion
		#endregion
	}
}
