/*
 * Binds a batch-update model and records which of its fields the form marked for change. After the
 * base binder fills the model, BindModel gathers every posted key ending in the change-flag suffix
 * at any depth under the entity prefix, "Extenders" and "UDFs", using the recursive
 * GetChangedProperties. InitializeChangedProperties then turns the flags that are set into field
 * names on the model. Keys under "Input_Extenders" are walked down to a boolean leaf by
 * GetKeyByPrefix and added without their "Input_" part. The helpers read the value provider from a
 * field that BindModel sets first, so they must only run after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.BatchUpdate;
using MiroLin.Tools;

namespace MiroLin.Web.Binders
{
    public class BatchUpdateBinder : BaseConfigurableModelBinder
    {
        private const string IS_CHANGED_SUFFIX = "_IsToChange";

        /// <summary>
        /// Set by BindModel before any helper runs; GetKeyByPrefix, GetChangedProperties and
        /// InitializeChangedProperties all read it.
        /// </summary>
        private ValueProviderCollection _valueProvider;

        public override object BindModel([NotNull] ControllerContext controllerContext, [NotNull] ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException(nameof(bindingContext));
            }

            // A model type that does not implement IBatchUpdate gets null instead of a bound
            // object.
            if (!bindingContext.ModelType.GetInterfaces().Contains(typeof(IBatchUpdate)))
            {
                return null;
            }

            var model = (IBatchUpdate)base.BindModel(controllerContext, bindingContext);
            // The cast expects a ValueProviderCollection; any other provider throws here.
            _valueProvider = (ValueProviderCollection)bindingContext.ValueProvider;

            var keyValuePair = _valueProvider.GetValue("model.EntityPropertyName");
            // The form may name the entity's prefix in "model.EntityPropertyName"; when that key
            // is absent, "entity" is used.
            var entityPrefix = keyValuePair?.AttemptedValue ?? "entity";

            var keysWithBase = _valueProvider.GetKeysFromPrefix(entityPrefix);
            // The flags directly under the prefix are passed in as the starting set, because
            // GetChangedProperties only searches the children of each key it is given. Example:
            // posted "entity.Name_IsToChange"="true" and "entity.Name"="x" give the starting set
            // {"entity.Name_IsToChange"}.
            var updatedproperties = GetChangedProperties(keysWithBase, keysWithBase.Values.Where(p => p.EndsWith(IS_CHANGED_SUFFIX, StringComparison.InvariantCulture)).AsReadOnlyCollection());

            var keysWithExt = _valueProvider.GetKeysFromPrefix("Extenders");
            // Extender and UDF flags are merged with the entity flags found above; the union below
            // drops any duplicates.
            var updatedproperties2 = GetChangedProperties(keysWithExt, updatedproperties);

            var keysWithUdf = _valueProvider.GetKeysFromPrefix("UDFs");
            var updatedproperties3 = GetChangedProperties(keysWithUdf, updatedproperties);

            var updatesKeys = updatedproperties.Union(updatedproperties2).Union(updatedproperties3);

            InitializeChangedProperties(model, updatesKeys);

            foreach (var keyValuepair in _valueProvider.GetKeysFromPrefix("Input_Extenders"))
            {
                var key = GetKeyByPrefix(keyValuepair.Value);
                if (!string.IsNullOrWhiteSpace(key))
                {
                    // Example: "Input_Extenders[0].Value.Flag" posted as "true" is recorded as
                    // "Extenders[0].Value.Flag". A leaf whose value is not a boolean yields null
                    // and is skipped.
                    model.AddChangedProperty(key.Replace("Input_", string.Empty));
                }
            }

            return model;
        }

        /// <summary>
        /// Follows the first child of each key down to a leaf. A key the provider does not hold as
        /// a prefix is returned unchanged. A leaf is returned only if its first raw value is a
        /// string that parses as a boolean; otherwise the result is null.
        /// </summary>
        private string GetKeyByPrefix(string key)
        {
            while (true)
            {
                if (!_valueProvider.ContainsPrefix(key))
                {
                    break;
                }

                var parentKey = _valueProvider.GetKeysFromPrefix(key).FirstOrDefault().Value;
                // A leaf either has no children, so the default pair's Value is null, or its only
                // child names the key itself.
                if (string.IsNullOrWhiteSpace(parentKey) || string.CompareOrdinal(key, parentKey) == 0)
                {
                    var rawValue = _valueProvider.GetValue(key).RawValue;
                    if ((rawValue.GetType().IsArray ? ((Array)rawValue).GetValue(0) : rawValue) is string typeCheck && !string.IsNullOrWhiteSpace(typeCheck) && bool.TryParse(typeCheck, out _))
                    {
                        break;
                    }

                    key = null;
                    break;
                }
                key = parentKey;
            }

            return key;
        }
        
        /// <summary>
        /// Returns the given keys plus every flag key found at any depth below the prefixed keys,
        /// one level per recursive call. Example: "Extenders" → "Extenders[0]" →
        /// "Extenders[0].Value" → "Extenders[0].Value.Note_IsToChange". An empty dictionary returns
        /// an empty collection and does not return the given keys.
        /// </summary>
        private IReadOnlyCollection<string> GetChangedProperties(IDictionary<string, string> prefixedValues, IReadOnlyCollection<string> updatesKeys)
        {
            if (prefixedValues.Count == 0)
            {
                return prefixedValues.Values.AsReadOnlyCollection();
            }

            foreach (var key in prefixedValues.Values)
            {
                var arrayValues = _valueProvider.GetKeysFromPrefix(key);
                if (arrayValues.Count == 0)
                {
                    continue;
                }

                updatesKeys = updatesKeys.Union(arrayValues.Values.Where(p => p.EndsWith(IS_CHANGED_SUFFIX, StringComparison.InvariantCulture))).AsReadOnlyCollection();
                updatesKeys = updatesKeys.Union(GetChangedProperties(arrayValues, updatesKeys)).AsReadOnlyCollection();
            }

            return updatesKeys;
        }

        private void InitializeChangedProperties(IBatchUpdate model, IEnumerable<string> updatesKeys)
        {
            foreach (var updatesKey in updatesKeys)
            {
                // Flags under "Extenders[" are taken whatever their posted value. Other flags
                // count only when their value parses as true, so "false" or an unparsable value
                // skips them.
                if (updatesKey.IndexOf("Extenders[", StringComparison.InvariantCulture) < 0 && (!bool.TryParse(_valueProvider.GetValue(updatesKey).AttemptedValue, out bool flag) || flag == false))
                {
                    continue;
                }

                // Example: "entity.Name_IsToChange" becomes "entity.Name".
                var keyName = updatesKey.TrimEnd(IS_CHANGED_SUFFIX);
                // The field name, without the suffix, is recorded only if values were posted for
                // it, or if it is a box the card draws (an unticked box posts nothing: it binds as false).
                if (_valueProvider.ContainsPrefix(keyName) || (_valueProvider.GetValue(ViewModelConfiguration.ComponentBuilders.BooleanBuilder.DRAWN_BOXES)?.RawValue as string[])?.Contains(keyName, StringComparer.OrdinalIgnoreCase) == true)
                {
                    model.AddChangedProperty(keyName);
                }
            }
        }
    }
}
