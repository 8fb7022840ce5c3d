/*
 * Binds a posted set of user-defined field values onto the UDFs an entity already holds, then
 * validates them. TryBind sends any ISet of IEntityUDFBase items to BindUDFs. BindUDFs walks the
 * posted indexes and reads each item's def id, owner id, version and value through
 * TryGetUdfPropertyValue and GetUdfProperty. It looks up the field's definition to choose the
 * value type, then writes the result into the existing UDF with the same def id. Validate then
 * runs OnModelUpdated for that UDF under its own model name, which adds messages only to fields
 * that bound without errors. Each call's shared state travels in a UdfBindingInfo value.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;

namespace MiroLin.Web.Binders
{
    internal partial class EntityUdfBinderHelper
    {
        /// <summary>
        /// Any other model type returns false with a null result, so the caller binds it by other
        /// means.
        /// </summary>
        internal static bool TryBind(ControllerContext controllerContext, ModelBindingContext bindingContext, ModelBinderDictionary Binders, out object result)
        {
            if (IsUDFs(bindingContext))
            {
                result = BindUDFs(controllerContext, bindingContext, Binders);
                return true;
            }

            result = null;
            return false;
        }

        internal static bool IsUDFs(ModelBindingContext bindingContext)
        {
            var type = bindingContext.ModelType;
            // True only when the model type is a constructed ISet<T> whose T is assignable to
            // IEntityUDFBase. A class that merely implements ISet<T> does not match, because its
            // own generic definition is the one compared.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ISet<>) && typeof(IEntityUDFBase).IsAssignableFrom(type.GetGenericArguments()[0]);
        }
        
        /// <summary>
        /// Each field's validity is looked up once, before this pass adds anything, and then
        /// cached. A field that already holds binding errors receives none of the validation
        /// messages, while a valid field receives all of them.
        /// </summary>
        internal static void OnModelUpdated(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var modelStateIsValid = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            var validationResults = GetModelValidationResults(controllerContext, bindingContext);

            foreach (var validationResult in validationResults)
            {
                var subPropertyName = BaseConfigurableModelBinder.CreateSubPropertyName(bindingContext.ModelName, validationResult.MemberName);
                if (!modelStateIsValid.ContainsKey(subPropertyName))
                {
                    modelStateIsValid[subPropertyName] = bindingContext.ModelState.IsValidField(subPropertyName);
                }

                if (modelStateIsValid[subPropertyName])
                {
                    bindingContext.ModelState.AddModelError(subPropertyName, validationResult.Message);
                }
            }
        }

        /// <summary>
        /// Results are produced lazily. A model named under "UDFs[" runs only the validators its
        /// metadata gives for the item itself. Any other model runs the composite model validator,
        /// which also checks each property.
        /// </summary>
        private static IEnumerable<ModelValidationResult> GetModelValidationResults(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // Validate myself
            var modelMetadata = bindingContext.ModelMetadata;
            var model = bindingContext.Model;
            if (bindingContext.ModelName.Contains("UDFs["))
            {
                foreach (var modelValidator in modelMetadata.GetValidators(controllerContext))
                {
                    foreach (var validationResult in modelValidator.Validate(model))
                    {
                        yield return validationResult;
                    }
                }
                yield break;
            }

            // Validate myself
            foreach (var validationResult in ModelValidator.GetModelValidator(modelMetadata, controllerContext).Validate(model))
            {
                yield return validationResult;
            }
        }

        /// <summary>
        /// Returns the list built from the container's existing UDFs, or null if it has none, after
        /// the matching UDFs take the posted values. A posted item whose def id matches no existing
        /// UDF is skipped, so this binding never adds a UDF.
        /// </summary>
        private static object BindUDFs(ControllerContext controllerContext, ModelBindingContext bindingContext, ModelBinderDictionary Binders)
        {
            var dictValueType = bindingContext.ModelType.GetGenericArguments()[0];
            // The set's item type has two type arguments; the same arguments build the concrete
            // EntityUDF type, whose binder binds the values below.
            var dictValueRuntimeType = typeof(EntityUDF<,>).MakeGenericType(dictValueType.GetGenericArguments());

            var udfBindingInfo = new UdfBindingInfo()
            {
                ControllerContext = controllerContext,
                BindingContext = bindingContext,
                Binder = Binders.GetBinder(dictValueRuntimeType),
                EntityUdfType = dictValueRuntimeType
            };

            // stopOnIndexNotFound means explicit indexes were posted: a missing field then ends the
            // loop instead of being skipped.
            BaseConfigurableModelBinder.GetIndexes(bindingContext, out bool stopOnIndexNotFound, out var indexes);

            var existingUDFs = GetExistingUDFs(bindingContext);

            foreach (var subIndexName in indexes)
            {
                var prefix = BaseConfigurableModelBinder.CreateSubIndexName(bindingContext.ModelName, subIndexName);
                if (!TryGetUdfPropertyValue(udfBindingInfo, prefix, stopOnIndexNotFound, typeof(object), "DefId", out var keyObj))
                {
                    // False comes back only when the field is missing and explicit indexes were
                    // posted, which ends the loop. A null DefId, meaning missing without explicit
                    // indexes or posted blank, skips just this item.
                    break;
                }
                if (keyObj == null)
                {
                    continue;
                }

                // int.Parse throws on a def id that is not an integer.
                var defIdValue = int.Parse(keyObj.ToString());
                // The owner id type is the type argument of the IEntity<> interface implemented by
                // the item type's first type argument; First throws if there is none. Example: an
                // owner implementing IEntity<string> gives string.
                var ownerIdType = dictValueType.GetGenericArguments()[0].GetInterfaces().First(i => i.IsGenericType && i.Name == typeof(IEntity<>).Name).GetGenericArguments()[0];

                // Activator passes defIdValue, so the constructor that takes the def id is the one
                // used.
                var entity = (EntityUdfInfo)Activator.CreateInstance(typeof(EntityUdfInfo<>).MakeGenericType(ownerIdType), defIdValue);
                if (!TryGetUdfPropertyValue(udfBindingInfo, prefix, stopOnIndexNotFound, ownerIdType, "OwnrId", out var ownerId))
                {
                    break;
                }
                // A new owner whose id is typed in (a currency's code) posts an empty owner id: its field is bound all the same.

                TypeReflection.GetPropertyOrRaise(entity.GetType(), "OwnrId").SetValue(entity, ownerId);

                // The version is read through the property that the expression selects on
                // EntityVersioned<int>, which supplies both its posted name and its type.
                if (!TryGetUdfPropertyValue<EntityVersioned<int>>(udfBindingInfo, prefix, stopOnIndexNotFound, udf => udf.Ver, out var ver))
                {
                    break;
                }
                if (ver == null)
                {
                    continue;
                }

                entity.Ver = (int)ver;
                var udfDef = IocContainer.Get<IRepository<UDFDef, int>>().Queryable.Where(def => def.Id == defIdValue).NCacheable().FirstOrDefault();
                // A def id with no definition, or a definition with no type, ends the whole loop
                // and not just this item.
                if (udfDef?.UDFTp == null)
                {
                    break;
                }

                entity.Code = udfDef.UDFTp.Code;

                // Example: a Number field binds as decimal?, a Bool field as bool?, and a
                // Reference field as its entity type. Any other type, dates included, binds as
                // string; dates are parsed further down.
                var valueType = udfDef.UDFTp.DType == UDFDataType.Number ? typeof(decimal?)
                                : udfDef.UDFTp.DType == UDFDataType.Bool ? typeof(bool?)
                                : udfDef.UDFTp.DType == UDFDataType.Reference ? udfDef.UDFTp.EntityType
                                                                           : typeof(string);

                // With no existing UDFs the lookup yields null, so every item is skipped.
                var udfWithSameIdAsEntity = existingUDFs?.Find(udf => udf.Def.Id == defIdValue);
                if (udfWithSameIdAsEntity == null)
                {
                    continue;
                }

                var propValue = BasePropertyHelper.GetPropertyInfo<IEntityUDF>(udf => udf.Value);
                // The value's posted name is the first key directly under the prefix that contains
                // the Value property's name and is not a change flag. That key's own text, rather
                // than the property name, is then used to bind it.
                var valueKey = ((ValueProviderCollection)udfBindingInfo.BindingContext.ValueProvider).GetKeysFromPrefix(prefix).Keys.FirstOrDefault(key => key.IndexOf(propValue.Name, StringComparison.Ordinal) >= 0 && key.IndexOf("_IsToChange", StringComparison.Ordinal) == -1);
                if (!TryGetUdfPropertyValue(udfBindingInfo, prefix, stopOnIndexNotFound, valueType, valueKey, out var valueObj))
                {
                    break;
                }
                // A value that does not convert (a non-number in a number field) is refused with the program's message.
                var valueState = bindingContext.ModelState[BaseConfigurableModelBinder.CreateSubPropertyName(prefix, valueKey)];
                // Only errors that carry an exception but no message text are replaced; errors
                // that have their own text stay.
                if (valueState != null && valueState.Errors.Any(e => e.Exception != null && string.IsNullOrEmpty(e.ErrorMessage)))
                {
                    valueState.Errors.Clear();
                    valueState.Errors.Add(SR.IncorrectDataFormat);
                }

                if (udfDef.UDFTp.DType == UDFDataType.DateTime)
                {
                    var typeDateTime = valueObj?.ToString();
                    // Dates use the user's short date format; an empty date becomes null, and a value
                    // in another format becomes null and is refused with the program's message.
                    DateTime? dateValue = null;
                    if (!string.IsNullOrWhiteSpace(typeDateTime))
                    {
                        // The format is the user's short date pattern; the null provider means the
                        // current culture handles everything else.
                        if (DateTime.TryParseExact(typeDateTime, UserCultureLocalizationHelper.ShortDateFormat, null, DateTimeStyles.None, out var parsedDate))
                        {
                            dateValue = parsedDate;
                        }
                        else
                        {
                            bindingContext.ModelState.AddModelError(BaseConfigurableModelBinder.CreateSubPropertyName(prefix, valueKey), SR.IncorrectDataFormat);
                        }
                    }
                    entity.Value = dateValue;
                }
                else
                {
                    entity.Value = valueObj;
                }
                UpdateUdf(udfWithSameIdAsEntity, entity);
                // The validation name uses the UDF's position in the existing list, not its posted
                // index. Example: the third existing UDF is validated as the model name plus
                // "[2]", whatever index it was posted under.
                Validate(controllerContext, bindingContext, existingUDFs.IndexOf(udfWithSameIdAsEntity), udfWithSameIdAsEntity);
            }

            return existingUDFs;
        }

        /// <summary>
        /// Reads the UDFs property of the object that holds this model, found by name through
        /// reflection on the container type. Its IEntityUDF items are copied to a list in
        /// enumeration order; the result is null when the property holds null.
        /// </summary>
        private static List<IEntityUDF> GetExistingUDFs(ModelBindingContext bindingContext)
        {
            var owner = bindingContext.ModelMetadata.Container;
            var udfs = (IEnumerable)TypeReflection.GetPropertyOrRaise(bindingContext.ModelMetadata.ContainerType, BasePropertyHelper.GetUDFsNameOfEntityWithExtenders(), BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
            return udfs == null ? null : udfs.AsQueryable().OfType<IEntityUDF>().ToList();
        }

        /// <summary>
        /// Runs OnModelUpdated on one UDF using metadata for its runtime type, and shares the
        /// parent's model state, property filter and value provider.
        /// </summary>
        private static void Validate(ControllerContext controllerContext, ModelBindingContext bindingContext, int index, IEntityUDF itemModel)
        {
            var type = itemModel.GetType();
            var context = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => itemModel, type),
                ModelName = bindingContext.ModelName + "[" + index.ToStringInvariant() + "]",
                ModelState = bindingContext.ModelState,
                PropertyFilter = bindingContext.PropertyFilter,
                ValueProvider = bindingContext.ValueProvider
            };
            OnModelUpdated(controllerContext, context);
        }

        /// <summary>
        /// Resolves the property that the expression selects, then binds it by that property's name
        /// and type.
        /// </summary>
        private static bool TryGetUdfPropertyValue<T>(UdfBindingInfo udfBindingInfo, string prefix, bool stopOnIndexNotFound, Expression<Func<T, object>> propertyFunc, out object result)
        {
            var pi = BasePropertyHelper.GetPropertyInfo<T>(propertyFunc);
            return TryGetUdfPropertyValue(udfBindingInfo, prefix, stopOnIndexNotFound, pi, out result);
        }

        private static bool TryGetUdfPropertyValue(UdfBindingInfo udfBindingInfo, string prefix, bool stopOnIndexNotFound, PropertyInfo pi, out object result) => TryGetUdfPropertyValue(udfBindingInfo, prefix, stopOnIndexNotFound, pi.PropertyType, pi.Name, out result);

        /// <summary>
        /// Binds prefix.propertyName as udfValueType. An unposted name returns false when explicit
        /// indexes were posted, and otherwise returns true with null. A value bound as an array
        /// yields its first element, and a blank string such as "  " becomes null.
        /// </summary>
        private static bool TryGetUdfPropertyValue(UdfBindingInfo udfBindingInfo, string prefix, bool stopOnIndexNotFound, Type udfValueType, string propertyName, out object result)
        {
            result = null;
            var subPropertyName = BaseConfigurableModelBinder.CreateSubPropertyName(prefix, propertyName);
            if (!udfBindingInfo.BindingContext.ValueProvider.ContainsPrefix(subPropertyName))
            {
                return !stopOnIndexNotFound;
            }

            var udfProperty = GetUdfProperty(udfBindingInfo, udfValueType, subPropertyName);
            if (udfProperty == null)
            {
                return true;
            }

            result = udfProperty.GetType().IsArray ? ((object[])udfProperty)[0] : udfProperty;
            if (result is string tempResult && string.IsNullOrWhiteSpace(tempResult))
            {
                result = null;
            }

            return true;
        }

        /// <summary>
        /// An entity type is loaded from a repository by the posted id, converted from invariant
        /// text by the id type's converter; an empty id leaves the value null. Other types are
        /// bound by the binder chosen for the concrete EntityUDF type, guided by metadata for
        /// udfValueType. Example: a reference whose id type is int, posted as "12", loads the
        /// entity with id 12.
        /// </summary>
        private static object GetUdfProperty(UdfBindingInfo udfBindingInfo, Type udfValueType, string dictionaryValuePropertyName)
        {
            var bindingContext = udfBindingInfo.BindingContext;
            var context = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, udfValueType),
                ModelName = dictionaryValuePropertyName,
                ModelState = bindingContext.ModelState,
                ValueProvider = bindingContext.ValueProvider
            };

            var controllerContext = udfBindingInfo.ControllerContext;
            var implementsIEntityInterface = typeof(IEntity).IsAssignableFrom(udfValueType);
            object keyObj = null;

            if (implementsIEntityInterface)
            {
                var idType = MappingConvention.GetIdType(udfValueType);
                if (!(Activator.CreateInstance(typeof(Repository<,>).MakeGenericType(udfValueType, idType)) is IRepository repo))
                {
                    throw new InvalidCastException("Invalid cast to IRepository interface.");
                }

                var id = bindingContext.ValueProvider.GetValue(context.ModelName).AttemptedValue ?? throw new ArgumentNullException("context.ModelName", "The id value doesn't exist.");
                if (!string.IsNullOrEmpty(id))
                {
                    keyObj = repo.Get(TypeDescriptor.GetConverter(idType).ConvertFromInvariantString(id), EagerLoadingMode.None);
                }
            }
            else
            {
                keyObj = udfBindingInfo.Binder.BindModel(controllerContext, context);
            }

            // Called with the result whatever it is, null included.
            BaseConfigurableModelBinder.AddValueRequiredMessageToModelState(controllerContext, bindingContext.ModelState, dictionaryValuePropertyName, udfBindingInfo.EntityUdfType, keyObj);
            return keyObj;
        }

        /// <summary>
        /// Holds what one BindUDFs call shares with its helpers. Because it is a struct, each
        /// helper receives a copy of these four fields.
        /// </summary>
        private struct UdfBindingInfo
        {
            public ControllerContext ControllerContext;
            public ModelBindingContext BindingContext;
            public IModelBinder Binder;
            public Type EntityUdfType;
        }
    }
}
