/*
 * Records table-column settings on a PropertyMetadataDescriptor, and Process later writes them
 * into MVC ModelMetadata. The SetTable* extension methods attach a TableAttribute, a rights
 * attribute or a TableFieldAttribute to the descriptor. The field variants read the descriptor's
 * "FieldName" additional value and then remove it, so that value must be set before each call. A
 * TableFieldAttribute holds a list of TableField records, which grows by direct adds or by merging
 * another TableFieldAttribute. Process writes each field's set options to AdditionalValues under
 * keys of the form FieldName_{name}_{option}.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ServiceAttributePropertyDescriptors;

using System.Collections.Immutable;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

#endregion


namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Property attribute that carries one or more TableField definitions. When several instances
    /// are merged through the ComplexAttribute union hook, their field lists are concatenated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TableFieldAttribute : ComplexAttribute, IMetadataAttribute
    {
        /// <summary>
        /// The method group resolves to the AddField overload that takes a ComplexAttribute.
        /// Whatever the base class passes through DoUnion therefore has its fields appended to this
        /// list.
        /// </summary>
        public TableFieldAttribute()
        {
            DoUnion = AddField;
        }


        /// <summary>
        /// Created lazily on first access, so Fields is never null, even for an attribute that
        /// never had a field added.
        /// </summary>
        List<TableField> _mFields;
        internal List<TableField> Fields
        {
            get { return _mFields ?? (_mFields = new List<TableField>()); }
        }

        /// <summary>
        /// Appends without checking names, so two fields with the same Name can coexist. Process
        /// then keeps the first one's value for each key.
        /// </summary>
        internal void AddField(TableField field)
        {
            Fields.Add(field);
        }

        /// <summary>
        /// Anything that is not a TableFieldAttribute, including null, is ignored silently because
        /// the "as" cast yields null. Fields are appended after the existing ones, so this
        /// attribute's own fields keep precedence in Process.
        /// </summary>
        private void AddField(ComplexAttribute attribute)
        {
            var attr = attribute as TableFieldAttribute;
            if(attr != null)
            {
                Fields.AddRange(attr.Fields);
            }
        }


        #region Implementation of IMetadataAttribute

        /// <summary>
        /// Walks the fields in list order and adds one AdditionalValues entry per option that is
        /// set. An existing key is never overwritten, so the first writer wins, whether that is an
        /// earlier field with the same name or another source. An empty field list leaves the
        /// metadata unchanged.
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            foreach(TableField field in Fields)
            {
                // For a field named "Price" this gives keys such as "FieldName_Price_DisplayName"
                // and "FieldName_Price_Order". A null Name gives the prefix "FieldName_", and so
                // keys like "FieldName__Order".
                var fieldNamePrefix = "FieldName_" + field.Name;

                var additionValuesKey = fieldNamePrefix + "_DisplayName";
                // Display name and default value are skipped when empty or whitespace. The other
                // reference-typed options below are only checked for null, so an empty string
                // still gets stored for them.
                if(!string.IsNullOrWhiteSpace(field.DisplayName) &&
                    !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.DisplayName);
                }

                additionValuesKey = fieldNamePrefix + "_DefaultValue";
                if(!string.IsNullOrWhiteSpace(field.DefaultValue) &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.DefaultValue);
                }

                additionValuesKey = fieldNamePrefix + "_CustomTemplate";
                if(field.CustomTemplate != null &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.CustomTemplate);
                }

                additionValuesKey = fieldNamePrefix + "_Order";
                // Nullable values are stored boxed, so a reader gets the underlying value, for
                // example an int 3, and not an int?.
                if(field.Order.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Order);
                }

                additionValuesKey = fieldNamePrefix + "_Editable";
                if(field.Editable.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Editable);
                }

                // _WidthType has no existence check of its own and is written only together with
                // _Width. With no width set, the width type is not stored at all.
                additionValuesKey = fieldNamePrefix + "_Width";
                if(field.Width.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Width);
                    metadata.AdditionalValues.Add(fieldNamePrefix + "_WidthType", field.WidthType);
                }

                additionValuesKey = fieldNamePrefix + "_Align";
                if(field.Align.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Align);
                }

                additionValuesKey = fieldNamePrefix + "_Type";
                if(field.Type.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Type);
                }

                additionValuesKey = fieldNamePrefix + "_Sortable";
                if(field.Sortable.HasValue
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Sortable);
                }

                additionValuesKey = fieldNamePrefix + "_Format";
                if(field.Format != null &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Format);
                }

                additionValuesKey = fieldNamePrefix + "_KendoValidation";
                if(field.KendoValidation != null
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.KendoValidation);
                }

                // The stored value is the Func<string> delegate itself, not message text. A reader
                // must invoke it to get the string.
                additionValuesKey = fieldNamePrefix + "_KendoValidationMsg";
                if(field.KendoValidationMessage != null
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.KendoValidationMessage);
                }

                additionValuesKey = fieldNamePrefix + "_Decimals";
                if(field.Decimals.HasValue
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Decimals);
                }

                // Readers must use this exact key spelling, with a lowercase "p" in "path".
                additionValuesKey = fieldNamePrefix + "_LookupDisplaypath";
                if(field.LookupDisplayPath is not null &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.LookupDisplayPath);
                }

                additionValuesKey = fieldNamePrefix + "_DependentFilters";
                if(field.DependentFilters != null &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.DependentFilters);
                }

                additionValuesKey = fieldNamePrefix + "_LookupPrefilter";
                if(field.LookupPrefilter != null
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.LookupPrefilter);
                }

                additionValuesKey = fieldNamePrefix + "_ChangeHandler";
                if(field.ChangeHandler != null
                   && !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.ChangeHandler);
                }

                // The SetTableField extensions always pass a non-nullable bool here, so fields
                // built by them always get a _Hidden entry, even when it is false.
                additionValuesKey = fieldNamePrefix + "_Hidden";
                if(field.Hidden.HasValue &&
                   !metadata.AdditionalValues.ContainsKey(additionValuesKey))
                {
                    metadata.AdditionalValues.Add(additionValuesKey, field.Hidden);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Fluent helpers that add table-related attributes to a PropertyMetadataDescriptor. Each one
    /// throws on a null descriptor and returns that same descriptor for chaining.
    /// </summary>
    public static class TablePropertyMetadataDescriptorExtentions
    {
        /// <summary>
        /// A call with exactly three string arguments binds to the three-parameter overload below,
        /// because C# prefers a candidate that needs no default values. To set a before-submit name
        /// here, pass a fourth argument or use named arguments.
        /// </summary>
        public static PropertyMetadataDescriptor SetTableProperties(
            this PropertyMetadataDescriptor propertyDescriptor, string tableName,
            string idFieldName, string beforeSubmitFuncName = null, string updateDataStorage = null)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            var tableAttr = new TableAttribute
                            {
                                Name = tableName,
                                IdFieldName = idFieldName,
                                BeforeSubmitFuncName = beforeSubmitFuncName,
                                UpdatedDataStorage = updateDataStorage
                            };

            propertyDescriptor.AddAttribute(tableAttr);

            return propertyDescriptor;
        }

        /// <summary>
        /// Leaves IdFieldName and UpdatedDataStorage unset, and sets ParseDataFuncName, which the
        /// other overload never sets.
        /// </summary>
        public static PropertyMetadataDescriptor SetTableProperties(this PropertyMetadataDescriptor propertyDescriptor,
                                                                    string tableName, string beforeSubmitFuncName,
                                                                    string parseDataFuncName)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            var tableAttr = new TableAttribute
                            {
                                Name = tableName,
                                BeforeSubmitFuncName = beforeSubmitFuncName,
                                ParseDataFuncName = parseDataFuncName
                            };

            propertyDescriptor.AddAttribute(tableAttr);

            return propertyDescriptor;
        }

        /// <summary>
        /// Adds the rights attribute without checking for an existing one on the descriptor.
        /// </summary>
        public static PropertyMetadataDescriptor SetTableCRUDRights(
            this PropertyMetadataDescriptor propertyDescriptor, TableCRUDRightsAttribute.CRUDRights rights)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new TableCRUDRightsAttribute(rights));

            return propertyDescriptor;
        }

        /// <summary>
        /// Builds one TableField for the descriptor's current field name and attaches it as a
        /// complex attribute. Options left null are simply not written by Process, but WidthType
        /// defaults to em and Hidden to false, so both are always set.
        /// </summary>
        public static PropertyMetadataDescriptor SetTableField(this PropertyMetadataDescriptor propertyDescriptor,
                                                               string displayName, int? order, bool? editable = null,
                                                               decimal? width                                = null,
                                                               WidthType widthType
                                                                   = WidthType.em,
                                                               HorizontalAlignment?
                                                                   align                      = null,
                                                               DetailFieldType? fieldType     = null,
                                                               bool? sortable                 = null,
                                                               string format                  = null,
                                                               string kendoValidation         = null,
                                                               int? decimals                  = null,
                                                               string defaultValue            = null,
                                                               CustomTemplate customTemplate
                                                                   = null,
                                                               string changeHandler = null,
                                                               bool hidden          = false,
                                                               Func<string> validationMessage = null)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // If no "FieldName" is present, for example because an earlier SetTableField call
            // already consumed it, nothing is added and no error is raised.
            if(!propertyDescriptor.AdditionalValues.TryGetValue("FieldName", out object fieldName))
            {
                return propertyDescriptor;
            }

            var tFieldAttr = new TableFieldAttribute();
            // A FieldName value that is not a string gives a null Name, so Process keys then start
            // with "FieldName__".
            var field = new TableField
                        {
                            Name = fieldName as string,

                            Order             = order,
                            DisplayName       = displayName,
                            Editable          = editable,
                            Width             = width,
                            WidthType         = widthType,
                            Align             = align,
                            Type              = fieldType,
                            Sortable          = sortable,
                            Format            = format,
                            KendoValidation   = kendoValidation,
                            KendoValidationMessage = validationMessage,
                            Decimals          = decimals,
                            DefaultValue      = defaultValue,
                            CustomTemplate    = customTemplate,
                            ChangeHandler     = changeHandler,
                            Hidden            = hidden
                        };

            // Only the first LookupPropertyDisplayTextAttribute and its first sub-path are used.
            // That attribute must already be on the descriptor when this runs, or no lookup path
            // is recorded.
            var lookupDisplayAttr
                = propertyDescriptor.GetAttributesOfType<LookupPropertyDisplayTextAttribute>().FirstOrDefault();

            if(lookupDisplayAttr != null)
            {
                var lookupDisplayPath = lookupDisplayAttr.SubPropertyPaths.FirstOrDefault();
                if(lookupDisplayPath is not null)
                {
                    field.LookupDisplayPath = lookupDisplayPath;
                }
            }

            tFieldAttr.AddField(field);
            propertyDescriptor.AddComplexAttribute(tFieldAttr);

            // Removing the key makes each FieldName value usable by one SetTableField call only. A
            // second call on the same descriptor does nothing until "FieldName" is set again.
            propertyDescriptor.AdditionalValues.Remove("FieldName");

            return propertyDescriptor;
        }

        /// <summary>
        /// Same as the non-generic overload, except that the lookup display path always comes from
        /// displayExpression, not from a LookupPropertyDisplayTextAttribute. It also carries
        /// dependent filters and a lookup prefilter, which the other overload cannot set.
        /// </summary>
        public static PropertyMetadataDescriptor SetTableField<T>(this PropertyMetadataDescriptor propertyDescriptor,
                                                                  string displayName,
                                                                  Expression<Func<T, object>> displayExpression,
                                                                  int? order, bool? editable = null, decimal? width = null,
                                                                  WidthType widthType = WidthType.em,
                                                                  HorizontalAlignment? align = null,
                                                                  DetailFieldType? fieldType = null,
                                                                  bool? sortable = null,
                                                                  string format = null, string kendoValidation = null,
                                                                  int? decimals = null, string defaultValue = null,
                                                                  CustomTemplate customTemplate = null,
                                                                  IDictionary<PropertyPathInfo,
                                                                      PropertyFilter> dependentFilters = null,
                                                                  MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters
                                                                      lookupPrefilter = null,
                                                                  string changeHandler           = null,
                                                                  bool hidden                    = false,
                                                                  Func<string> validationMessage = null)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            if(!propertyDescriptor.AdditionalValues.TryGetValue("FieldName", out object fieldName))
            {
                return propertyDescriptor;
            }

            var tFieldAttr = new TableFieldAttribute();
            var field = new TableField
                        {
                            Name = fieldName as string,

                            Order             = order,
                            DisplayName       = displayName,
                            Editable          = editable,
                            Width             = width,
                            WidthType         = widthType,
                            Align             = align,
                            Type              = fieldType,
                            Sortable          = sortable,
                            Format            = format,
                            KendoValidation   = kendoValidation,
                            KendoValidationMessage        = validationMessage,
                            Decimals          = decimals,
                            DefaultValue      = defaultValue,
                            CustomTemplate    = customTemplate,
                            LookupDisplayPath = new PropertyPathInfo(displayExpression),
                            DependentFilters  = dependentFilters,
                            LookupPrefilter   = lookupPrefilter,
                            ChangeHandler     = changeHandler,
                            Hidden            = hidden
                        };

            tFieldAttr.AddField(field);
            propertyDescriptor.AddComplexAttribute(tFieldAttr);

            // Same single-use rule as the non-generic overload: the field name is consumed here.
            propertyDescriptor.AdditionalValues.Remove("FieldName");

            return propertyDescriptor;
        }
    }
}
