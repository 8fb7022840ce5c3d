/*
 * Binds a dictionary of extenders keyed by extender type, matching each posted index to the
 * existing entry at the same position. BindModel creates the model when none is supplied, passes
 * the master entity of the containing object along as the "container" metadata value, and then
 * calls UpdateExtentionDictionary. UpdateExtentionDictionary binds each posted value and skips new
 * extenders posted with nothing filled in. It validates each bound extender with the type to
 * exclude attached. It then rebuilds the dictionary from the bound pairs plus the unchanged
 * entries of modules the licence does not enable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.Binders
{
    public class ExtendersBinder : DefaultModelBinder
    {
        /// <summary>
        /// The metadata key under which each bound extender carries a type before the base
        /// validation runs.
        /// </summary>
        public const string TYPE_TO_EXCLUDE = "TypeToExclude";

        public override object BindModel([NotNull] ControllerContext controllerContext, [NotNull] ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException(nameof(bindingContext));
            }

            var model = bindingContext.Model;
            var type = bindingContext.ModelType;
            model = model ?? CreateModel(controllerContext, bindingContext, type);

            // A model type without an IDictionary<,> interface is returned as created, without
            // binding.
            var dictType = type.ExtractGenericInterface(typeof(IDictionary<,>));
            if (dictType == null)
            {
                return model;
            }

            var genericArgs = dictType.GetGenericArguments();
            var extendersKeyType = genericArgs[0];
            var extendersValueType = genericArgs[1];

            var forMasterEntityBindingContext = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, type),
                ModelName = bindingContext.ModelName,
                ModelState = bindingContext.ModelState,
                PropertyFilter = bindingContext.PropertyFilter,
                ValueProvider = bindingContext.ValueProvider
            };

            // The containing object must implement IEntityWithExtenders, or this cast throws.
            forMasterEntityBindingContext.ModelMetadata.AdditionalValues.Add("container", ((IEntityWithExtenders)bindingContext.ModelMetadata.Container).MasterEntity);

            return UpdateExtentionDictionary(controllerContext, forMasterEntityBindingContext, extendersKeyType, extendersValueType);
        }

        private object UpdateExtentionDictionary(ControllerContext controllerContext, ModelBindingContext bindingContext, Type keyType, Type valueType)
        {
            BaseConfigurableModelBinder.GetIndexes(bindingContext, out bool stopOnIndexNotFound, out var indexes);
            var binder = Binders.GetBinder(valueType);
            var list = new List<KeyValuePair<object, object>>();
            var index = 0;
            // The posted indexes are matched by position to the existing dictionary entries, so
            // order decides which extender type each posted value gets.
            // The extenders of licence modules the licence does not enable have no tab on the card: they take no posted index.
            var license = new Tech.BL.Licenses.SXALicense();
            // Holds the enabled entries in dictionary order; position i of this array gives the
            // type for the i-th posted index.
            var extValuePairsArray = ((IDictionary<Type, IEntityExtender>)bindingContext.Model).Where(p => !license.IsDisabledEntity(p.Key)).ToArray();
            var additionalValues = bindingContext.ModelMetadata.AdditionalValues;
            // Starts as the type of the master entity that BindModel passes in.
            var typeToExclude = additionalValues.ContainsKey("container") ? additionalValues["container"].GetType() : null;
            foreach (var postedIndex in indexes)
            {
                var name = CreateSubPropertyName(CreateSubIndexName(bindingContext.ModelName, postedIndex), "Value");
                // The loop stops once a name is not posted and every enabled extender has been
                // used; an unposted name within the array's length is still bound. Example: with
                // two enabled extenders and posted indexes 0, 1 and 2, nothing under "[2].Value"
                // ends the loop at 2.
                if (!bindingContext.ValueProvider.ContainsPrefix(name) && index >= extValuePairsArray.Length)
                {
                    break;
                }

                // The position advances even when no type is found, so a posted index past the
                // array is skipped rather than paired.
                if (!TryGetExtenderType(extValuePairsArray, index++, out Type extenderType))
                {
                    continue;
                }

                var context = new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, extenderType),
                    ModelName = name,
                    ModelState = bindingContext.ModelState,
                    ValueProvider = bindingContext.ValueProvider
                };

                context.ModelMetadata.AdditionalValues.Add("container", additionalValues["container"]);

                // A new extender whose posted fields are all empty was not given, as one the card does not post.
                var valueObj = IsPostedEmpty(bindingContext.ValueProvider, name) ? null : binder.BindModel(controllerContext, context);
                BaseConfigurableModelBinder.AddValueRequiredMessageToModelState(controllerContext, bindingContext.ModelState, name, valueType, valueObj);

                if (valueObj != null)
                {
                    var context3 = new ModelBindingContext
                    {
                        ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => valueObj, extenderType),
                        ModelName = name,
                        ModelState = context.ModelState,
                        ValueProvider = context.ValueProvider
                    };
                    typeToExclude = typeToExclude ?? ((IEntityExtender)valueObj).Master?.GetType() ?? valueObj.GetType().GetGenericSubclassLike(typeof(EntityExtender<,>)).GetGenericArguments()[0];

                    context3.ModelMetadata.AdditionalValues.Add(TYPE_TO_EXCLUDE, typeToExclude);
                    // Runs the base binder's validation of the bound extender under its own name,
                    // with the type to exclude in its metadata.
                    base.OnModelUpdated(controllerContext, context3);
                }

                var pair = new KeyValuePair<object, object>(extenderType, valueObj);
                // A null value is still kept as a pair, so an extender posted empty maps to null
                // in the dictionary.
                list.Add(pair);
            }

            if (list.Count == 0)
            {
                // When no pairs were built, null is returned and the model's dictionary is not
                // touched.
                return null;
            }

            // The extenders of licence modules not enabled keep what they held.
            list.AddRange(((IDictionary<Type, IEntityExtender>)bindingContext.Model).Where(p => license.IsDisabledEntity(p.Key)).Select(p => new KeyValuePair<object, object>(p.Key, p.Value)));
            var model = bindingContext.Model;
            CollectionHelpers.ReplaceDictionary(keyType, valueType, model, list);
            return model;
        }

        /// <summary>
        /// True when the extender posted under the name is new (its Id 0) and each of its other fields is posted empty (a
        /// select on its empty option): the card posts every extender's fields, a new card's extenders included.
        /// </summary>
        private static bool IsPostedEmpty(IValueProvider valueProvider, string name)
        {
            var id = valueProvider.GetValue(CreateSubPropertyName(name, "Id"))?.AttemptedValue;
            if (!(valueProvider is IEnumerableValueProvider values) || !string.IsNullOrEmpty(id) && id != "0")
            {
                return false;
            }

            // Only direct children other than Id and Ver are checked. A child that is itself a
            // prefix has no value of its own, so the extender then counts as filled. Example:
            // "Value.Id"="0" and "Value.Note"="" count as empty; an absent Id also counts as new.
            var fields = values.GetKeysFromPrefix(name).Where(k => k.Key != "Id" && k.Key != "Ver").Select(k => valueProvider.GetValue(k.Value)).ToList();
            return fields.Count > 0 && fields.All(v => v != null && (string.IsNullOrEmpty(v.AttemptedValue) || v.AttemptedValue == PropertyHelper.EmptyListItem.Value));
        }

        private static bool TryGetExtenderType(KeyValuePair<Type, IEntityExtender>[] extValuePairsArray, int index, out Type extenderType)
        {
            // Past the end of the array no extender type is yielded.
            extenderType = extValuePairsArray != null && index < extValuePairsArray.Length ? extValuePairsArray[index].Key : null;
            return extenderType != null;
        }
    }
}
