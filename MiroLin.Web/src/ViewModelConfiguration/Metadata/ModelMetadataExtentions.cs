/*
 * Extension methods that read and navigate MVC ModelMetadata for view models. GetPropertyMetadata
 * walks a dotted expression such as "A.B[2].C" through nested property metadata and turns an
 * indexed segment into metadata for one element of the collection. Other members read flags from
 * AdditionalValues (complex type, label suppression, view-model check) and resolve the business
 * type behind a view-model or NHibernate proxy container. GetContainerValidator asks the IoC
 * validator for the type that GetContainerType resolves, and IsPropertyRequired checks the
 * validator it returns for NotNull or NotEmpty constraints.
 */
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using NHibernate.Proxy;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    public static class ModelMetadataExtentions
    {
        /// <summary>
        /// IsCustomComplexType treats any AdditionalValues key that contains this text,
        /// case-insensitively, at a position after the first character as a complex-type marker.
        /// </summary>
        public const string IS_COMPLEX = "IsComplex";
        /// <summary>
        /// When this key is present, GetContainerType keeps the view-model type instead of mapping
        /// it to its business model.
        /// </summary>
        public const string CHECK_VIEW_MODEL = "CheckViewModel";
        public const string IS_REQUIERED_ONLY_FOR_LABEL = "IsRequieredOnlyForLabel";

        /// <summary>
        /// Prefers the runtime type of the current model, so a derived instance yields its own
        /// type. For a nullable value type or a null model, the declared ModelType is kept.
        /// </summary>
        public static Type GetRealModelType(this ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            var modelType = metadata.ModelType;
            var model = metadata.Model;
            if (model != null && Nullable.GetUnderlyingType(metadata.ModelType) == null)
            {
                modelType = model.GetType();
            }
            return modelType;
        }

        /// <summary>
        /// Each dot-separated segment moves one level down, and a segment like "Items[2]" takes the
        /// Items property and then element 2. An unknown segment is skipped and the walk continues
        /// from the current level, unless returnNullIfNotFound is set. Null metadata or a blank
        /// expression yields null.
        /// </summary>
        public static ModelMetadata GetPropertyMetadata(this ModelMetadata metadata, string expression, bool returnNullIfNotFound = false)
        {
            if (metadata == null || string.IsNullOrWhiteSpace(expression))
            {
                return null;
            }
            var result = metadata;
            var expressions = expression.Split('.');
            foreach (var e in expressions)
            {
                var propertyName = e;
                var isEnumerableProp = PropertyHelper.TryGetEnumerablePropertyInfoBy(propertyName, out var enumerablePi);
                if (isEnumerableProp)
                {
                    propertyName = enumerablePi.Item1;
                }
                var propertyMetadata = result.Properties.FirstOrDefault(pm => string.CompareOrdinal(pm.PropertyName, propertyName) == 0);
                if (propertyMetadata == null)
                {
                    if (returnNullIfNotFound)
                    {
                        return null;
                    }
                }
                else
                {
                    result = propertyMetadata;
                    if (isEnumerableProp)
                    {
                        // Finding the element needs the actual collection value. A null or
                        // non-enumerable model leaves the result on the collection property's own
                        // metadata.
                        var model = propertyMetadata.Model as IEnumerable;
                        if (model != null)
                        {
                            // The extenders of licence modules the licence does not enable take no index (as on the card and in the binder).
                            var enumerableList = model.OfType<object>().Where(o => !(o is System.Collections.Generic.KeyValuePair<Type, IEntityExtender> p && new Tech.BL.Licenses.SXALicense().IsDisabledEntity(p.Key))).ToList();
                            if (enumerableList.Any())
                            {
                                // The runtime type of the first remaining element is used as the
                                // model type for whichever element is picked.
                                var entityType = enumerableList.First().GetType();
                                // UDF entries are sorted by their definition Order so that the
                                // index refers to that order.
                                if (entityType.IsImplementInterface(typeof(IEntityUDF)))
                                {
                                    enumerableList = enumerableList.Cast<IEntityUDF>()
                                        .OrderBy(udf => udf.Def.Order)
                                        .ToList()
                                        .ToList<object>();
                                }
                                // The accessor returns the element at the parsed index, or null if
                                // the index is past the end. For example, index 2 gives the third
                                // element after filtering and sorting, and the counter is local to
                                // the lambda, so each call counts from zero.
                                result = ModelMetadataProviders.Current.GetMetadataForType(
                                    () =>
                                    {
                                        var i = 0;
                                        return enumerableList.FirstOrDefault(_ => i++ == enumerablePi.Item2);
                                    },
                                    entityType
                                );
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A CustomTypeAttribute stored in AdditionalValues decides alone and supplies both the
        /// type and its IsComplex flag. Otherwise the model type's own check is tried, then the key
        /// scan. A blank property name returns false before the metadata is checked for null.
        /// </summary>
        public static bool IsCustomComplexType(this ModelMetadata metadata, string propertyName, out CustomType customType)
        {
            customType = CustomType.None;
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return false;
            }
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            var dictionary = metadata.AdditionalValues;
            var attrKeyValue = dictionary.FirstOrDefault(kv => string.CompareOrdinal(kv.Key, nameof(CustomTypeAttribute.CustomType)) == 0);
            if (attrKeyValue.Value is CustomTypeAttribute customTypeAttribute)
            {
                customType = customTypeAttribute.CustomType;
                return customTypeAttribute.IsComplex;
            }
            if (metadata.ModelType.IsCustomComplexType(propertyName, out customType))
            {
                return true;
            }
            return dictionary.Keys
                .Any(key => key.IndexOf(IS_COMPLEX, StringComparison.InvariantCultureIgnoreCase) > 0);
        }

        /// <summary>
        /// Null metadata or a missing key returns the default. A stored value of another type makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public static T GetAdditionalValueOrDefault<T>(this ModelMetadata metadata, string key, T defaultValue)
        {
            var dictionary = metadata?.AdditionalValues;
            return dictionary != null && dictionary.TryGetValue(key, out var obj) ? (T)obj : defaultValue;
        }

        /// <summary>
        /// The label is visible unless a "Supress" entry exists with SupressStatus set. That entry
        /// must be a LabelSupressAttribute, or the cast throws.
        /// </summary>
        public static bool IsLabelVisibale(this ModelMetadata property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            var dict = property.AdditionalValues;
            return !dict.ContainsKey("Supress")
                || !((LabelSupressAttribute)dict["Supress"]).SupressStatus;
        }

        /// <summary>
        /// An NHibernate proxy container is unwrapped to its base entity type. A view-model
        /// container is mapped to its business model type unless CHECK_VIEW_MODEL is present, and
        /// any other type is returned unchanged.
        /// </summary>
        public static Type GetContainerType(this ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            var containerType = metadata.ContainerType;
            if (containerType.IsNHibProxy())
            {
                containerType = containerType.BaseType;
            }
            if (containerType == null || !containerType.IsViewModel())
            {
                return containerType;
            }
            if (metadata.AdditionalValues.ContainsKey(CHECK_VIEW_MODEL))
            {
                return containerType;
            }
            return containerType.GetBusinessModelType();
        }

        public static NHibernate.Validator.Engine.IClassValidator GetContainerValidator(this ModelMetadata metadata)
        {
            var containerType = GetContainerType(metadata);
            if (containerType == null)
            {
                return null;
            }
            // The validator is resolved through the IoC container for the resolved type. Metadata
            // without a container type yields null.
            return IocContainer.Get<IValidator>().GetClassValidator(containerType);
        }


        /// <summary>
        /// If the property name has no rule constraints, the name stripped by GetPropertyWoSuffixes
        /// is tried instead. Only NotNull and NotEmpty count as required.
        /// </summary>
        public static bool IsPropertyRequired(this ModelMetadata metadata, NHibernate.Validator.Engine.IClassValidator validator)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            if (validator == null)
            {
                throw new ArgumentNullException(nameof(validator));
            }
            var propertyName = metadata.PropertyName;
            var attributes = validator.GetMemberConstraints(propertyName).OfType<NHibernate.Validator.Engine.IRuleArgs>().ToList();
            if (attributes.Count == 0)
            {
                propertyName = propertyName.GetPropertyWoSuffixes();
                attributes = validator.GetMemberConstraints(propertyName).OfType<NHibernate.Validator.Engine.IRuleArgs>().ToList();
            }
            return attributes.Any(c => c is NotNullAttribute || c is NotEmptyAttribute);
        }
    }
}
