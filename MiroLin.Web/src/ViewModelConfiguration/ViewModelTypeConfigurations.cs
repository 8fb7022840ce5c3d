/*
 * Builds per-view-model configurations and, while they are installed, exposes them through the
 * component model. SimpleTypeViewModelConfiguration collects model attributes and property
 * descriptors, and resolves duplicate descriptors by their inheritance type.
 * ComplexTypeViewModelConfiguration adds extender configurations and retained types, and Merge
 * pulls a nested configuration in under an owner path. Install registers one
 * TypeDescriptionProvider per configured type, and RemoveTypeDecriptionsProvider or Dispose
 * unregisters exactly those providers, so each install should be paired with a removal.
 * ViewModelConfigurationHelper finds the configuration in use for the current thread's view model
 * id through ViewModelFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement;

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>The configuration a configurator builds for a model type: model attributes and property descriptors.</summary>
	public class SimpleTypeViewModelConfiguration
	{
		public SimpleTypeViewModelConfiguration(Type modelType) { ModelType = modelType; }

		public Type ModelType { get; }
		public IList<Attribute> Attributes { get; } = new List<Attribute>();
		public IList<PropertyMetadataDescriptor> PropertyiesDescriptors { get; } = new List<PropertyMetadataDescriptor>();
		public IList<PropertyMetadataDescriptor> ExcludePropertyiesDescriptors { get; } = new List<PropertyMetadataDescriptor>();

		public void AddPropertyDescriptor(PropertyMetadataDescriptor descriptor)
		{
			if (descriptor == null) throw new ArgumentNullException(nameof(descriptor));
			// Matching goes through a PropertyMetadata copy, so it uses IsCorrespondTo's rules:
			// the name is case-insensitive, and the types and owner path must be equal.
			var found = PropertyiesDescriptors.FirstOrDefault(d => d.IsCorrespondTo(ToMetadata(descriptor)));
			// A Final descriptor takes the matched one's place at the same index. Any other kind
			// merges into the match, unless it is the same instance.
			if (found == null) PropertyiesDescriptors.Add(descriptor);
			else if (descriptor.InheritanceType == ViewModelInheritanceType.Final) PropertyiesDescriptors[PropertyiesDescriptors.IndexOf(found)] = descriptor;
			else if (!ReferenceEquals(found, descriptor)) found.MergeFrom(descriptor);
		}

		/// <summary>
		/// Exclusions are not deduplicated.
		/// </summary>
		public void AddExcludePropertyDescriptor(PropertyMetadataDescriptor descriptor) =>
			ExcludePropertyiesDescriptors.Add(descriptor ?? throw new ArgumentNullException(nameof(descriptor)));

		/// <summary>
		/// Only the four identity fields are copied; attributes and the inheritance type are left
		/// out.
		/// </summary>
		internal static PropertyMetadata ToMetadata(PropertyMetadataDescriptor d) => new PropertyMetadata
		{ PropertyName = d.PropertyName, PropertyType = d.PropertyType, OwnerPropertyName = d.OwnerPropertyName, OwnerPropertyType = d.OwnerPropertyType };
	}

	/// <summary>
	/// The configuration of a view model with its nested (complex) types and extenders; while installed it supplies
	/// the configured property descriptors of those types through the component model.
	/// </summary>
	public class ComplexTypeViewModelConfiguration : SimpleTypeViewModelConfiguration, IDisposable
	{
		/// <summary>
		/// Guarded by locking on the set itself.
		/// </summary>
		private readonly HashSet<Type> _typesToRetain = new HashSet<Type>();
		/// <summary>
		/// Remembers which provider this configuration added for each type, so that removal undoes
		/// exactly those.
		/// </summary>
		private readonly Dictionary<Type, TypeDescriptionProvider> _providers = new Dictionary<Type, TypeDescriptionProvider>();

		public ComplexTypeViewModelConfiguration(Type modelType) : base(modelType) { }

		public IDictionary<Type, ComplexTypeViewModelConfiguration> ExtendersVmConfigurations { get; } = new Dictionary<Type, ComplexTypeViewModelConfiguration>();

		public void AddExtender(Type extenderType, ComplexTypeViewModelConfiguration configuration)
		{
			// A null configuration is ignored, and a later one for the same extender type
			// overwrites the earlier one.
			if (configuration != null) ExtendersVmConfigurations[extenderType] = configuration;
		}

		public void AddTypesToRetain(IEnumerable<Type> types)
		{
			lock (_typesToRetain) foreach (var t in types ?? Enumerable.Empty<Type>()) _typesToRetain.Add(t);
		}

		public bool HasTypeToRetain(Type type)
		{
			lock (_typesToRetain) return _typesToRetain.Contains(type);
		}

		/// <summary>Takes over another configuration (of a nested property) under the given owner path.</summary>
		public void Merge(ComplexTypeViewModelConfiguration other, string ownerPropertyName)
		{
			if (other == null) return;
			// With the owner "Address", a descriptor whose owner path is "Line" becomes
			// "Address.Line" and one with an empty path becomes "Address". With no owner, the same
			// descriptor instances are added.
			foreach (var d in other.PropertyiesDescriptors) AddPropertyDescriptor(Prefixed(d, ownerPropertyName));
			foreach (var d in other.ExcludePropertyiesDescriptors) AddExcludePropertyDescriptor(Prefixed(d, ownerPropertyName));
			// An extender configuration already present is kept, so the first one wins.
			foreach (var e in other.ExtendersVmConfigurations) if (!ExtendersVmConfigurations.ContainsKey(e.Key)) ExtendersVmConfigurations.Add(e);
			AddTypesToRetain(other._typesToRetain.ToList());
			// The nested model type is retained so that Install covers it as well.
			if (other.ModelType != null) AddTypesToRetain(new[] { other.ModelType });
		}

		private static PropertyMetadataDescriptor Prefixed(PropertyMetadataDescriptor d, string owner) =>
			string.IsNullOrEmpty(owner) ? d : d.CloneFor(string.IsNullOrEmpty(d.OwnerPropertyName) ? owner : owner + "." + d.OwnerPropertyName);

		private IEnumerable<Type> ConfiguredTypes()
		{
			// Collects the model type, the retained types, the owner types of the descriptors and
			// the extender types, drops nulls and duplicates, and returns a snapshot list.
			lock (_typesToRetain)
				return new[] { ModelType }.Concat(_typesToRetain).Concat(PropertyiesDescriptors.Select(d => d.OwnerPropertyType)).Concat(ExtendersVmConfigurations.Keys)
					.Where(t => t != null).Distinct().ToList();
		}

		/// <summary>Installs the provider that reads the current view model id of each type.</summary>
		public void SetTypeDecriptionsProvider() => Install(t => new CustomTypeDescriptionProvider(TypeDescriptor.GetProvider(t)));

		/// <summary>Installs a provider bound to this configuration.</summary>
		public void SetVmcTypeDecriptionsProvider() => Install(t => new CustomVmcTypeDescriptionProvider(TypeDescriptor.GetProvider(t), this));

		private void Install(Func<Type, TypeDescriptionProvider> create)
		{
			lock (_providers)
				foreach (var t in ConfiguredTypes())
				{
					// Types that already have a provider are skipped, so a second install does not
					// stack providers. Both install methods share this map, so whichever runs
					// first decides the provider kind for a type.
					if (_providers.ContainsKey(t)) continue;
					// The factory receives the type's current provider, so the new one can wrap
					// it.
					var p = create(t);
					TypeDescriptor.AddProvider(p, t);
					_providers[t] = p;
				}
		}

		public void RemoveTypeDecriptionsProvider()
		{
			lock (_providers)
			{
				// Each provider is removed from the type it was added for, and clearing the map
				// allows a later reinstall.
				foreach (var p in _providers) TypeDescriptor.RemoveProvider(p.Value, p.Key);
				_providers.Clear();
			}
		}

		public void Dispose() => RemoveTypeDecriptionsProvider();
	}

	public static class ViewModelConfigurationHelper
	{
		/// <summary>
		/// The id is looked up by managed thread id and type, so each thread sees its own current
		/// view model.
		/// </summary>
		public static string GetCurrentViewModelId(Type modelType) => ViewModelFactory.GetCurrentViewModelId(Thread.CurrentThread.ManagedThreadId, modelType);

		/// <summary>The configuration in use under the id; for an extender type, its own configurator's (the extender's card part).</summary>
		public static ComplexTypeViewModelConfiguration GetConfiguration(string viewModelId, Type modelType)
		{
			var configuration = ViewModelFactory.GetCurrentViewModelConfiguration(viewModelId);
			// When the configuration has an extender configuration for modelType, that one is
			// returned. Otherwise the main configuration is returned, which may be null.
			return modelType != null && configuration != null && configuration.ExtendersVmConfigurations.TryGetValue(modelType, out var extender) ? extender : configuration;
		}

		/// <summary>The model attributes of the configuration currently in use for the type, or null.</summary>
		public static IEnumerable<Attribute> GetAttributes(Type modelType)
		{
			var id = GetCurrentViewModelId(modelType);
			// Returns null for a blank id or a missing configuration.
			return string.IsNullOrWhiteSpace(id) ? null : GetConfiguration(id, modelType)?.Attributes;
		}
	}
}
