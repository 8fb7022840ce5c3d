/*
 * Binds request fields whose names carry a property suffix onto a model, including suffixed names
 * that are not properties themselves. Bind selects form and query-string keys at the current
 * level; BindProperties groups them per type and resolves a descriptor for each, registering a
 * temporary type-description provider that adds a descriptor for a suffixed name whose base
 * property exists. It then binds each through BaseBindProperty and removes every provider it
 * registered. Each level, a prefix or a model name, is bound once until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Mvc;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.Binders
{
    /// <summary>
    /// Binds only properties ending with suffix like "_something".
    /// </summary>
    internal class SuffixedModelBinder
    {
        /// <summary>
        /// Per-type state for one BindProperties call; PropertyDescDic maps each field name to its
        /// descriptor, or to null when it cannot be resolved, and TypeDescProvider is set once a
        /// provider has been registered for the type.
        /// </summary>
        private class TypeInfo
        {
            internal Type Type;
            internal ComplexTypeViewModelConfiguration Configurator;
            internal CustomVmcTypeDescriptionProvider TypeDescProvider;
            internal IDictionary<string, System.ComponentModel.PropertyDescriptor> PropertyDescDic;
        }

        /// <summary>
        /// Action of bind property (DefaultModelBinder.BindProperty).
        /// </summary>
        protected Action<ControllerContext, ModelBindingContext, System.ComponentModel.PropertyDescriptor> BaseBindProperty { get; set; }

        protected Func<ControllerContext, ModelBindingContext, System.ComponentModel.PropertyDescriptor, object> GetProperty { get; set; }

        private IList<string> _mProcessed;

        /// <summary>
        /// Property that returns list of already processed types.
        /// </summary>
        private IList<string> Processed
        {
            get
            {
                if (_mProcessed == null)
                    _mProcessed = new List<string>();

                return _mProcessed;
            }
        }

        /// <summary>
        /// Providers registered during the current BindProperties call, keyed by type; the finally
        /// there removes them and resets this to null.
        /// </summary>
        private IDictionary<Type, CustomVmcTypeDescriptionProvider> TemporaryTypeDescriptionProviders { get; set; }

        /// <summary>
        /// TypeDescriptor providers are process-wide, so registering, binding and removing are
        /// serialized across requests (each thread binds with its own SuffixedModelBinder), and with the
        /// rest of their binds (BaseConfigurableModelBinder.BindModel).
        /// </summary>
        internal static readonly object LookupPropertiesLockObj = new object();

        private SuffixedModelBinder()
        {
        }

        public SuffixedModelBinder(Func<ControllerContext, ModelBindingContext, System.ComponentModel.PropertyDescriptor, object> getProperty,
            Action<ControllerContext, ModelBindingContext, System.ComponentModel.PropertyDescriptor> baseBindProperty)
        {
            GetProperty = getProperty;
            BaseBindProperty = baseBindProperty;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void BindItemProperty(ControllerContext controllerContext, ModelBindingContext bindingContext, TypeInfo typeInfo)
        {
            foreach (var i in typeInfo.PropertyDescDic)
            {
                if (i.Value == null)
                    continue;

                // Each descriptor is bound against the one context built in BindProperties.
                BaseBindProperty.Invoke(controllerContext, bindingContext, i.Value);
            }
        }

        private void AddTypeInfo(Dictionary<string, TypeInfo> typeDic, Type type, string name, string parentName)
        {
            var typeFullname = type.FullName;

            // When the type is new, SingleOrDefault returns the default pair whose Value is null,
            // which creates the entry below.
            var tpl = typeDic.SingleOrDefault(t => String.CompareOrdinal(t.Key, typeFullname) == 0);
            var typeTpl = tpl.Value;
            if (typeTpl == null)
            {
                typeTpl = new TypeInfo().IfAndOnly(ti => ti.Type = type)
                                        .IfAndOnly(ti => ti.Configurator = new ComplexTypeViewModelConfiguration(type))
                                        .IfAndOnly(ti => ti.PropertyDescDic = new Dictionary<string, System.ComponentModel.PropertyDescriptor>());

                typeDic.Add(typeFullname, typeTpl);
            }

            // Keyed by field name, so Add throws if the same name is added twice for one type.
            typeTpl.PropertyDescDic.Add(name, GetPropertyDescriptor(name, typeTpl, parentName));
        }

        /// <summary>
        /// Returns the type's own property when the name matches one, ignoring case; otherwise
        /// strips the suffixes and, if that shorter name is a property, adds a descriptor for the
        /// suffixed name through GetCustomTypeDescriptors and looks it up in the returned
        /// collection.
        /// </summary>
        private System.ComponentModel.PropertyDescriptor GetPropertyDescriptor(string suffixedPropertyName, TypeInfo typeInfo, string parentName)
        {
            suffixedPropertyName = suffixedPropertyName.Trim();

            var mtdPropDescriptors = EntityCustomTypeDescriptor.GetProperties(typeInfo.Type);

            var originalPropertyDescriptor = mtdPropDescriptors.Find(suffixedPropertyName, true);

            if (originalPropertyDescriptor != null)
                return originalPropertyDescriptor;

            var shortPropertyName = suffixedPropertyName.GetPropertyWoSuffixes().Trim();

            var shortPropDescriptor = mtdPropDescriptors.Find(shortPropertyName, true);

            // When the name without its suffix is not a property either, null is stored and later
            // skipped when binding.
            if (shortPropDescriptor == null)
                return null;

            return GetCustomTypeDescriptors(suffixedPropertyName, shortPropertyName, parentName, shortPropDescriptor.PropertyType, typeInfo).Find(suffixedPropertyName, true);
        }

        private System.ComponentModel.PropertyDescriptorCollection GetCustomTypeDescriptors(string propertyName, string shortPropertyName, string parentName, Type shortPropertyType, TypeInfo typeInfo)
        {
            var configurator = typeInfo.Configurator;

            var type = typeInfo.Type;

            var parentPropName = ViewModelFactory.ComponentPropertyName?.Value?.Value;

            // The shared component property name is switched to this type and parent only when its
            // current name differs from parentName.
            if (ViewModelFactory.ComponentPropertyName != null && String.CompareOrdinal(parentName, parentPropName) != 0)
            {
                ViewModelFactory.ComponentPropertyName.Value = new KeyValuePair<Type, string>(type, parentName);
            }

            // The new descriptor carries the short property's name and type under the parent name;
            // its attribute, chosen by suffix, makes "_SSL_Id" a single-select lookup and
            // "_DDL_Id" a drop-down list, and other suffixes get none.
            var property = new PropertyMetadataDescriptor(shortPropertyName, shortPropertyType, parentName, type, ViewModelInheritanceType.LastWinUnion);

            Attribute attr;

            if (propertyName.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
                attr = new SingleSelectLookupAttribute(shortPropertyType);

            else if (propertyName.EndsWith("_DDL_Id", StringComparison.InvariantCulture))
            {
                attr = new DropDownListEntityAttribute(shortPropertyType);
            }

            else attr = null;

            property.AddAttribute(attr);

            configurator.AddPropertyDescriptor(property);

            // Once a provider is registered for this type, the configurator passed to it has just
            // received the new descriptor, so properties are queried again without registering
            // another provider.
            if (typeInfo.TypeDescProvider != null)
                return System.ComponentModel.TypeDescriptor.GetProperties(typeInfo.Type);

            // The new provider wraps the type's current provider and is recorded in
            // TemporaryTypeDescriptionProviders for removal after binding.
            var provider = new CustomVmcTypeDescriptionProvider(System.ComponentModel.TypeDescriptor.GetProvider(type), configurator);

            System.ComponentModel.TypeDescriptor.AddProvider(provider, type);
            typeInfo.TypeDescProvider = provider;

            if (TemporaryTypeDescriptionProviders == null)
                TemporaryTypeDescriptionProviders = new Dictionary<Type, CustomVmcTypeDescriptionProvider>();

            TemporaryTypeDescriptionProviders.Add(type, provider);

            return System.ComponentModel.TypeDescriptor.GetProperties(typeInfo.Type);
        }

        /// <summary>
        /// Resolves descriptors for every key, builds one binding context for the model type, and
        /// binds all of them inside the shared lock.
        /// </summary>
        private void BindProperties(ControllerContext controllerContext, ModelBindingContext bindingContext, object model, IEnumerable<string> keys, bool isPrefixed)
        {
            var modelType = bindingContext.ModelType;

            var parentName = GetParentName(bindingContext);

            var typeDic = new Dictionary<string, TypeInfo>();

            lock (LookupPropertiesLockObj)
            {
                try
                {
                    foreach (var s in keys)
                    {
                        var splits = s.Split(new[] { '.' });

                        var length = splits.Length;

                        // For a dotted key each segment before the last moves modelType to that
                        // property's type and the last one is added against it; keys from Bind
                        // contain no dot, so they resolve against the bound model type.
                        foreach (var i in splits)
                        {
                            if (length == 1)
                            {
                                AddTypeInfo(typeDic, modelType, i, parentName);

                                break;
                            }

                            modelType = EntityCustomTypeDescriptor.GetProperties(modelType).Find(i, true).PropertyType;

                            length--;
                        }
                    }

                    // ModelName is empty for an unprefixed root, so field names bind as top-level
                    // names; otherwise it keeps the model name so "Name.Field" keys match.
                    var newContext = new ModelBindingContext
                    {
                        ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, bindingContext.ModelType),
                        ModelName = isPrefixed ? bindingContext.ModelName : string.Empty,
                        ModelState = bindingContext.ModelState,
                        PropertyFilter = bindingContext.PropertyFilter,
                        ValueProvider = bindingContext.ValueProvider
                    };

                    // The existing instance is attached only when its runtime type (a stored row's lazy
                    // reference: its proxy's entity type) matches exactly, so values are bound onto it.
                    if (model != null && bindingContext.ModelType == MiroLin.BL.NhibTune.TypeExtentions.GetNHibUnProxyType(model))
                        newContext.ModelMetadata.Model = model;

                    foreach (var d in typeDic)
                        BindItemProperty(controllerContext, newContext, d.Value);
                }

                finally
                {
                    // Runs inside the lock, so no other bind sees the added descriptors; Refresh
                    // drops the cached descriptors of each type.
                    if (TemporaryTypeDescriptionProviders != null)
                    {
                        foreach (var tdp in TemporaryTypeDescriptionProviders)
                        {
                            var temporaryProviderType = tdp.Key;

                            System.ComponentModel.TypeDescriptor.RemoveProvider(tdp.Value, temporaryProviderType);

                            System.ComponentModel.TypeDescriptor.Refresh(temporaryProviderType);
                        }

                        TemporaryTypeDescriptionProviders.Clear();
                        TemporaryTypeDescriptionProviders = null;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the last dotted segment of the model name and cuts it at the first '['; for
        /// example "Order.Lines[2]" gives "Lines", and "Item" gives "Item".
        /// </summary>
        private static string GetParentName(ModelBindingContext bindingContext)
        {
            var name = bindingContext.ModelName;

            var longParentName = name.Substring(name.LastIndexOf(".", StringComparison.Ordinal) + 1);

            var indexOfBracket = longParentName.IndexOf("[", StringComparison.Ordinal);

            return indexOfBracket >= 0 ? longParentName.Substring(0, indexOfBracket) : longParentName;
        }

        public void Bind(ControllerContext controllerContext, ModelBindingContext bindingContext, object model, bool isRootType)
        {
            // Form and query-string keys are merged only to choose field names; their values are
            // read through the binding context's value provider.
            var form = new NameValueCollection { controllerContext.HttpContext.Request.Unvalidated.Form, controllerContext.HttpContext.Request.Unvalidated.QueryString };

            if (form.Count == 0)
                return;

            // A non-root model is always bound under its model name; a root one only when some key
            // is dotted and is not an indexed key of one of its own properties.
            var hasPrefix = !isRootType || form.AllKeys.Any(k => k.IsPrefixed(bindingContext.PropertyMetadata.Keys));
            var prefix = hasPrefix ? bindingContext.ModelName + "." : String.Empty;

            if (hasPrefix && Processed.Contains(prefix) ||
                (!hasPrefix && Processed.Contains(bindingContext.ModelName)))
                return;

            var prefixLength = prefix.Length;

            string nameWoPrefix = null;

            // Keeps suffixed keys directly under the prefix, with no further dot or index.
            // nameWoPrefix is set inside the filter, so the query must stay lazy: read in the
            // foreach, it holds the current key's remainder, which a materialized list would lose.
            var propertyNames = form
                .AllKeys
                .Where(k => !String.IsNullOrWhiteSpace(k) && k.StartsWith(prefix, StringComparison.InvariantCulture) && k.IsPropertySuffixed() && (nameWoPrefix = new string(k.Skip(prefixLength).ToArray())) != null &&
                            !nameWoPrefix.Contains('.') && !nameWoPrefix.IsIndexed());

            var names = new List<string>();

            foreach (var propertyName in propertyNames)
            {
                var fullName = propertyName;

                if (hasPrefix)
                    fullName = bindingContext.ModelName + "." + nameWoPrefix;

                // Empty or whitespace values are skipped, but a lookup's ("_SSL_Id"): emptied on the card, it binds as none, as a
                // list's empty option ("-1") does (an edit's card is bound onto the stored entity, where a skipped field keeps its value).
                if (!String.IsNullOrWhiteSpace(bindingContext.ValueProvider.GetValue(fullName).AttemptedValue) || fullName.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
                    names.Add(hasPrefix ? nameWoPrefix : fullName);
            }

            // Nothing is marked as processed when no field to bind is found, so a later call can
            // still bind it.
            if (names.Count == 0)
                return;

            BindProperties(controllerContext, bindingContext, model, names, hasPrefix);

            // Marked only after binding returns; if binding throws, the level stays unmarked.
            Processed.Add(hasPrefix ? prefix : bindingContext.ModelName);
        }

        /// <summary>
        /// Forgets the bound levels so the same instance can bind them again.
        /// </summary>
        public void Clear()
        {
            Processed.Clear();
        }
    }

    internal static class StrExt
    {
        /// <summary>
        /// Only ']' is checked, so a name with just '[' counts as not indexed.
        /// </summary>
        public static bool IsIndexed(this string propertyName)
        {
            return propertyName.Contains(']');
        }

        /// <summary>
        /// Returns the empty string when there is no '['.
        /// </summary>
        public static string GetNameBeforeIndex(this string propertyName)
        {
            return propertyName.IndexOf('[') >= 0 ? propertyName.Substring(0, propertyName.IndexOf('[')) : String.Empty;
        }

        /// <summary>
        /// A dotted name counts as prefixed unless it is an indexed name whose part before '['
        /// equals one of propertyNames, e.g. "Lines[0].Name" with a Lines property; "Customer.Name"
        /// counts.
        /// </summary>
        public static bool IsPrefixed(this string propertyName, IEnumerable<string> propertyNames)
        {
            if (String.IsNullOrWhiteSpace(propertyName))
                return false;

            if (propertyName.IndexOf('.') < 0)
                return false;

            if (propertyName.IsIndexed() && propertyNames.Any(x => x == propertyName.GetNameBeforeIndex()))
                return false;

            return true;
        }
    }
}
