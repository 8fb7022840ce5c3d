/*
 * Builds the markup and inline JavaScript for an editable Kendo grid bound to a collection
 * property of the current view model. Column settings come from "FieldName_<column>_<setting>"
 * entries in that property's metadata AdditionalValues. These are parsed into TableField objects
 * and merged with the row item's property metadata into DetailGridField columns. ToHtml drives the
 * flow: InitTableFields builds the column list once, then GridToHtml emits a builder function that
 * creates the grid, seeds it with the saved rows and, on the form's beforeSubmit, copies changed
 * rows into a hidden storage field. ModelPropertyName must be set before any metadata-backed
 * property is first read, because that lookup is cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using NHibernate.Engine;
using NHibernate.Validator.Event;
using NHibernate.Validator.Util;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using NHibernate.Validator.Constraints;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Fluent builder: the Set* methods return the same instance, so a view can chain them and
    /// finish with ToHtml.
    /// </summary>
    public class GridViewBuilder
    {
        /// <summary>
        /// Element id of the hidden storage field, used when the metadata has no
        /// "UpdatedDataStorage" entry.
        /// </summary>
        private const string DEF_UPDATED_DATA_STORAGE = "updatedData";
        /// <summary>
        /// Keeps every instance tied to an HtmlHelper, which the metadata lookups, id generation
        /// and validation code all need.
        /// </summary>
        private GridViewBuilder()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null helper, so later members can read HtmlHelper
        /// without checking it.
        /// </summary>
        public GridViewBuilder(HtmlHelper htmlHelper,bool a)
        {
            HtmlHelper = htmlHelper ?? throw new ArgumentNullException(nameof(htmlHelper));
        }

        private HtmlHelper HtmlHelper { get; }

        /// <summary>
        /// Stays null until InitTableFields creates it. ProcessField appends to it, and a null list
        /// makes both column emitters return an empty string.
        /// </summary>
        protected IList<DetailGridField> Fields { get; private set; }
        protected string ModelPropertyName { get; set; }

        #region _Metadata_Related_
        private ModelMetadata _mModelMetadata;
        /// <summary>
        /// Resolved once from the view's metadata for ModelPropertyName and then cached, so a later
        /// SetModelPropertyName does not change which metadata the builder reads.
        /// </summary>
        private ModelMetadata ModelMetadata => _mModelMetadata ??
                                               (_mModelMetadata =
                                                   HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(ModelPropertyName));

        #endregion _Metadata_Related_

        #region _TableRelated_Properties_

        private System.Collections.IEnumerable _mModel;
        /// <summary>
        /// The collection value of the bound property. It is null when the metadata is missing or
        /// the value is not enumerable, and a null result is looked up again on each read.
        /// </summary>
        private System.Collections.IEnumerable Model => _mModel ??
                                                        (_mModel =
                                                            (ModelMetadata == null
                                                                ? null
                                                                : ModelMetadata.Model as System.Collections.IEnumerable));
        private Type _mTableItemType;
        /// <summary>
        /// Element type of the collection, cached after the first non-null result; see
        /// GetTableItemType.
        /// </summary>
        private Type TableItemType => _mTableItemType ?? (_mTableItemType = GetTableItemType());

        /// <summary>
        /// Undefined marks "not yet computed", so the getter resolves the rights only once.
        /// </summary>
        private TableCRUDRightsAttribute.CRUDRights _mCrudRights = TableCRUDRightsAttribute.CRUDRights.Undefined;

        /// <summary>
        /// Falls back to ReadOnly when the "CRUDRigts" entry is absent or holds a value of another
        /// type. Callers test single flags with (rights &amp; flag) == flag, so combined values
        /// enable each included action.
        /// </summary>
        protected TableCRUDRightsAttribute.CRUDRights CRUDRights
        {
            get
            {
                if (_mCrudRights != TableCRUDRightsAttribute.CRUDRights.Undefined)
                {
                    return _mCrudRights;
                }
                _mCrudRights = TableCRUDRightsAttribute.CRUDRights.ReadOnly;
                object oCrUD;
                if (!ModelMetadata.AdditionalValues.TryGetValue("CRUDRigts",
                    out oCrUD))
                {
                    return _mCrudRights;
                }
                if (oCrUD is TableCRUDRightsAttribute.CRUDRights)
                {
                    var right = (TableCRUDRightsAttribute.CRUDRights) oCrUD;
                    _mCrudRights = right;
                }

                return _mCrudRights;
            }
        }

        private Type _mIdFieldType;
        /// <summary>
        /// Derived from the item type's list id property unless assigned first. It is null when the
        /// item type is unknown, and DefaultIdFieldValue then yields 0.
        /// </summary>
        protected Type IdFieldType
        {
            get
            {
                return _mIdFieldType ?? (_mIdFieldType = GetIdFieldType());
            }
            set { _mIdFieldType = value;}
        }

        /// <summary>
        /// JavaScript literal passed to GetUnsavedData in the submit script: for Guid ids it is the
        /// quoted text of Guid.Empty, and for any other id type it is 0.
        /// </summary>
        private string DefaultIdFieldValue()
        {
            return  IdFieldType == typeof (Guid) ? "\"" + Guid.Empty + "\"":"0";
        }

        private string _mTableName;
        /// <summary>
        /// The value set by SetName takes precedence. Metadata "Name" is consulted only while the
        /// backing field is null, and a non-string value there falls through to GenerateTableName.
        /// The result is both the grid div's id and part of the emitted JavaScript function name.
        /// </summary>
        protected string TableName
        {
            get
            {
                object oName;
                if (_mTableName == null &&
                    ModelMetadata.AdditionalValues.TryGetValue("Name",
                        out oName))
                {
                    _mTableName = oName as string;
                }
                return _mTableName ?? (_mTableName = GenerateTableName());
            }
            private set { _mTableName = value; }
        }

        private string _mUpdatedDataStorage;
        /// <summary>
        /// The resolved value is used in the submit script as the id of an element inside
        /// #mainCardForm. It defaults to DEF_UPDATED_DATA_STORAGE when neither the setter nor the
        /// metadata supplies one.
        /// </summary>
        protected string UpdatedDataStorage
        {
            get
            {
                object oDataStorageName;
                if (_mUpdatedDataStorage == null &&
                    ModelMetadata.AdditionalValues.TryGetValue("UpdatedDataStorage", out oDataStorageName))
                {
                    _mUpdatedDataStorage = oDataStorageName as string;
                }
                return _mUpdatedDataStorage ?? (_mUpdatedDataStorage = DEF_UPDATED_DATA_STORAGE);
            }
            private set { _mUpdatedDataStorage = value; }
        }

        private string _mBeforeSubmitFuncName;
        /// <summary>
        /// Stays null when neither the setter nor metadata supplies a name. GetDataBinder then
        /// emits no pre-submit call.
        /// </summary>
        protected string BeforeSubmitFuncName
        {
            get
            {
                object oFuncName;
                if (_mBeforeSubmitFuncName == null &&
                    ModelMetadata.AdditionalValues.TryGetValue("BeforeSubmitFuncName", out oFuncName))
                {
                    _mBeforeSubmitFuncName = oFuncName as string;
                }
                return _mBeforeSubmitFuncName;
            }
            set { _mBeforeSubmitFuncName = value; }
        }


        private string _mParseDataFuncName;
        /// <summary>
        /// Comes only from metadata. When blank, the script passes the literal null as parseFunc to
        /// the data source.
        /// </summary>
        protected string ParseDataFuncName
        {
            get
            {
                object oFuncName;
                if (_mParseDataFuncName == null &&
                    ModelMetadata.AdditionalValues.TryGetValue("ParseDataFuncName", out oFuncName))
                {
                    _mParseDataFuncName = oFuncName as string;
                }
                return _mParseDataFuncName;
            }
        }

        private IList<TableField> _mTableFields;
        /// <summary>
        /// Parsed from metadata once, on first use by BindFields or ProcessField.
        /// </summary>
        protected IList<TableField> TableFields => _mTableFields ?? (_mTableFields = GetTableFieldsList());

        #endregion _TableRelated_Properties_

        /// <summary>
        /// Overrides both the metadata name and the generated one. It only has an effect if called
        /// before TableName is first read.
        /// </summary>
        public GridViewBuilder SetName(string tableName)
        {
            TableName = tableName;
            return this;
        }

        /// <summary>
        /// Must be called before anything reads ModelMetadata, because the metadata is looked up
        /// from this name and cached.
        /// </summary>
        public GridViewBuilder SetModelPropertyName(string propertyName)
        {
            ModelPropertyName = propertyName;
            return this;
        }

        public GridViewBuilder SetBeforeSubmitFuncName(string funcName)
        {
            BeforeSubmitFuncName = funcName;
            return this;
        }

        /// <summary>
        /// Despite the parameter name, the value is used as an element id in the submit script.
        /// </summary>
        public GridViewBuilder SetUpdatedDataStorage(string className)
        {
            UpdatedDataStorage = className;
            return this;
        }

        /// <summary>
        /// Runs two passes over the same metadata. The first copies TableField overrides (display
        /// name, order, read-only) onto it, so the second pass orders by the overridden Order
        /// values. Nested custom complex types recurse with the parent name joined by "__": prefix
        /// "Address" and property "City" give "Address__City". A null prefix adds nothing to the
        /// name. Owner properties of child entities are skipped.
        /// </summary>
        public GridViewBuilder BindFields(ModelMetadata[] fields, string prefix = null)
        {
            if (fields == null || fields.Length==0) return this;

            var pref = string.IsNullOrWhiteSpace(prefix) ? prefix : prefix + "__";

            Array.ForEach(fields, f => InitializeFieldsFromViewModel(f, pref ) );
            foreach ( var fld in fields.OrderBy(f => f.Order) )
            {
                var propName = pref + fld.PropertyName;
                if ( IsOwnerProperty(fld) ) continue;

                CustomType customType;
                // Both tests must pass to recurse; IsCustomComplexType is evaluated first and
                // fills customType, which this branch does not use.
                if ( fld.IsCustomComplexType(propName, out customType) && fld.IsComplexType )
                    BindFields(fld.Properties.ToArray(), propName);
                else
                    ProcessField(fld, propName);
            }

            return this;
        }

  
        /// <summary>
        /// Finds the lookup controller and action for the root entity type. An explicit display
        /// path wins over the one returned by that lookup. The display field drops every "_SSL_Id"
        /// from the name and adds "_Display", so "Customer_SSL_Id" becomes "Customer_Display".
        /// Values are fetched from "/&lt;controller&gt;/&lt;action&gt;/GetFilterLookupValuesList".
        /// </summary>
        private static void InitLookupField(DetailGridField field, Type rootType
            , PropertyPathInfo lookupDisplayPropPath, EntityFilterParameters prefilter
            , IDictionary<PropertyPathInfo, PropertyFilter> dependentFilters)
        {
            string controller, action;
            PropertyPathInfo lookupDisplayDDLPath;

            var lookupDataSourcePropertyPath =
                ControllerTools.GetLookupAreaAndControllerNameForProperty(new PropertyPathInfo(rootType), null
                    , out controller, out action, out lookupDisplayDDLPath);

            PropertyPathInfo lookupDisplayPropertyPath = lookupDisplayPropPath ?? lookupDisplayDDLPath;

            var dataSourceDisplayField = field.PropertyName.Replace("_SSL_Id", String.Empty) + "_Display";
            var getMasterValuesUrl = "/" + controller + "/" + action + "/GetFilterLookupValuesList";
            field.LookupField = new LookupGridField(lookupDisplayPropertyPath, lookupDataSourcePropertyPath,
                dataSourceDisplayField, getMasterValuesUrl, prefilter, dependentFilters);
        }

        /// <summary>
        /// Maps the CLR type to a column type, and right-aligns numeric columns. Enums report their
        /// underlying type code, so they become Numeric. For TypeCode.Object the first generic
        /// argument is used, so int? becomes Numeric and a DateTime? becomes Date. Guid and other
        /// non-generic objects fall to String.
        /// </summary>
        private void SetType(DetailGridField detailGridField,Type type)
        {
            
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt32:
                case TypeCode.UInt16:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Int64:
                case TypeCode.Single:
                case TypeCode.UInt64:
                    detailGridField.Type = DetailFieldType.Numeric;
                    detailGridField.Align = HorizontalAlignment.Right;
                    break;
                case TypeCode.Boolean:
                    detailGridField.Type = DetailFieldType.Boolean;
                    break;
                case TypeCode.DateTime:
                    detailGridField.Type = DetailFieldType.Date;
                    break;
                case TypeCode.Object:
                    var genericArguments = type.GetGenericArguments();
                    if (genericArguments.Length > 0) SetType(detailGridField, genericArguments[0]);
                    else detailGridField.Type = DetailFieldType.String;
                    break;
                default:
                    detailGridField.Type = DetailFieldType.String;
                    break;
            }
        }

        /// <summary>
        /// Only properties with a matching TableField become columns. The match uses the name with
        /// _DDL_Id and _SSL_Id stripped, so "Customer_SSL_Id" is configured under "Customer". Unset
        /// settings default to editable, visible, no format and a localized caption.
        /// </summary>
        private void ProcessField(ModelMetadata field,string propName)
        {
            var propNameWOsuffix = GetFieldNameWOsuffix(propName);

            var tableField = TableFields.FirstOrDefault(tf => string.CompareOrdinal(tf.Name, propNameWOsuffix) == 0);
            if (tableField == null) return;

            var fieldType = field.ModelType;
            var detailGridField = new DetailGridField(propName)
            {
                DisplayName =
                    tableField.DisplayName ?? LocalizationHelper.GetPropertyCaption(field.ContainerType
                        , field.PropertyName, field.PropertyName),
                Editable = tableField.Editable ?? true,
                Order = field.Order,
                Nullable = field.IsNullableValueType,
                KendoValidation = tableField.KendoValidation ?? string.Empty,
                KendoValidationMessage = tableField.KendoValidationMessage?.Invoke() ?? string.Empty,
                Format = tableField.Format ?? string.Empty,
                Decimals = tableField.Decimals,
                DefaultValue = tableField.DefaultValue,
                CustomTemplate = tableField.CustomTemplate,
                ChangeHandler = tableField.ChangeHandler,
                Hidden = tableField.Hidden ?? false
            };
            // An explicit "_Type" setting replaces the type inferred from the CLR type, including
            // SetType's right alignment for numerics.
            if (tableField.Type != null)
                detailGridField.Type = tableField.Type.Value;
            else SetType(detailGridField,fieldType);
            // Combobox columns keep the property's CLR type as their drop-down id.
            if (detailGridField.Type == DetailFieldType.Combobox) detailGridField.DropDownId = fieldType;

            // A "_SSL_Id" property must have "_LookupDisplaypath" configured; otherwise rendering
            // stops with an exception.
            if (propName.Contains("_SSL_Id"))
            {
                if (tableField.LookupDisplayPath is not null)
                {
                    var lookupPath = tableField.LookupDisplayPath;
                    // KendoCombobox columns keep their type; any other type on such a property is
                    // turned into Lookup after the lookup data is set.
                    if (detailGridField.Type == DetailFieldType.KendoCombobox)
                    {
                        InitLookupField(detailGridField, tableField.LookupDisplayPath.RootEntityType, lookupPath
                            , tableField.LookupPrefilter, tableField.DependentFilters);
                    }
                    else
                    {
                         InitLookupField(detailGridField, tableField.LookupDisplayPath.RootEntityType, lookupPath
                             , tableField.LookupPrefilter, tableField.DependentFilters);
                        detailGridField.Type = DetailFieldType.Lookup;
                    }
                }
                else
                {
                    throw new Exception("Please define display property name");
                }
            }

            // Default sortability applies only to String columns; a "_Sortable" setting can
            // override it in InitializeField.
            detailGridField.Sortable = detailGridField.Type == DetailFieldType.String;

            // SetFieldOptions runs after the final Type is known, because it only fills options
            // for Combobox columns.
            SetFieldOptions(field, detailGridField);
            SetFieldValidationType(field, detailGridField);
            // Width, sortability and alignment overrides are applied last, so they win over the
            // defaults set above.
            InitializeField(detailGridField, tableField);
            Fields.Add(detailGridField);
        }

        /// <summary>
        /// Splits each "FieldName_" key at its last underscore. "FieldName_Unit_Price_Width" gives
        /// column "Unit_Price" and setting "_Width". Every such key must carry a setting after the
        /// column name, because "FieldName_Price" gives Substring a negative length and throws.
        /// Keys are grouped per column, and unknown settings are ignored.
        /// </summary>
        private IList<TableField> GetTableFieldsList()
        {
            var startIdx = "FieldName_".Length;
            var props = from k in ModelMetadata.AdditionalValues.Keys
                        where k.StartsWith("FieldName_", StringComparison.InvariantCulture)
                        select new { key = k, propIdx = k.LastIndexOf('_') } into e
                        select new { name = e.key, Name = e.key.Substring(startIdx, e.propIdx - startIdx), Property = e.key.Substring(e.propIdx, e.key.Length - e.propIdx) };

            IList<TableField> result = new List<TableField>();

            foreach (var prGroup in props.GroupBy(k => k.Name))
            {
                var tableField = new TableField { Name = prGroup.Key };
                foreach (var prGrValue in prGroup)
                {
                    // Read back by the full key, so each setting's value is the raw metadata
                    // object.
                    var value = ModelMetadata.AdditionalValues[prGrValue.name];
                    switch (prGrValue.Property)
                    {
                        case "_DisplayName":
                            tableField.DisplayName = value.ToString();
                            break;
                        case "_DefaultValue":
                            tableField.DefaultValue = value.ToString();
                            break;
                        case "_CustomTemplate":
                            tableField.CustomTemplate = value as CustomTemplate;
                            break;
                        case "_Order":
                            // The "as" casts make a value of the wrong type count as unset rather
                            // than fail.
                            tableField.Order = value as int?;
                            break;
                        case "_Editable":
                            tableField.Editable = value as bool?;
                            break;
                        case "_Align":
                            tableField.Align = value as HorizontalAlignment?;
                            break;
                        case "_Width":
                            tableField.Width = value as decimal?;
                            break;
                        case "_WidthType":
                            // Unboxing cast: a null value gives the default width type, but a
                            // value of another type throws InvalidCastException.
                            tableField.WidthType = ((WidthType?) value).GetValueOrDefault();
                            break;
                        case "_Type":
                            tableField.Type = value as DetailFieldType?;
                            break;
                        case "_Sortable":
                            tableField.Sortable = value as bool?;
                            break;
                        case "_Format":
                            tableField.Format = value as string;
                            break;
                        case "_KendoValidation":
                            tableField.KendoValidation = value as string;
                            break;
                        case "_KendoValidationMsg":
                            tableField.KendoValidationMessage = value as Func<string>;
                            break;
                        case "_Decimals":
                            tableField.Decimals = value as int?;
                            break;
                        case "_LookupDisplaypath":
                        {
                            tableField.LookupDisplayPath = value as PropertyPathInfo;
                            break;
                        }
                        case "_DependentFilters":
                        {
                            tableField.DependentFilters = value as IDictionary<PropertyPathInfo, PropertyFilter>;
                            break;
                        }
                        case "_LookupPrefilter":
                        {
                            tableField.LookupPrefilter = value as EntityFilterParameters;
                            break;
                        }
                        case "_ChangeHandler":
                            tableField.ChangeHandler = value as string;
                            break;
                        case "_Hidden":
                            tableField.Hidden = value as bool?;
                            break;
                    }
                }

                result.Add(tableField);
            }
            return result;
        }

        /// <summary>
        /// Cuts at the last occurrence and drops everything after it, so "Customer_DDL_Id" gives
        /// "Customer". A name without the suffix is returned unchanged.
        /// </summary>
        private static string GetFieldNameWOsuffix(string propertyName,string suffix)
        {
            var idx = propertyName.LastIndexOf(suffix, StringComparison.InvariantCulture);
            if (idx >= 0)
                return propertyName.Substring(0, idx);
            return propertyName;
        }

        /// <summary>
        /// Strips "_DDL_Id" first and then "_SSL_Id", giving the column name used in TableField
        /// lookups.
        /// </summary>
        private static string GetFieldNameWOsuffix(string propertyName)
        {
            return GetFieldNameWOsuffix(GetFieldNameWOsuffix(propertyName, "_DDL_Id"), "_SSL_Id");
        } 
         
        /// <summary>
        /// Copies configured overrides into the view-model metadata before columns are built.
        /// DisplayName is always overwritten, even with null. Order and read-only are changed only
        /// when configured, and Editable false sets IsReadOnly true.
        /// </summary>
        private void InitializeFieldsFromViewModel(ModelMetadata field,string prefix)
        {
            var fieldName = prefix + GetFieldNameWOsuffix(field.PropertyName);
            var tableField = TableFields.FirstOrDefault(tf => string.CompareOrdinal(tf.Name, fieldName) == 0);
            if (tableField == null) return;
            field.DisplayName = tableField.DisplayName;

            if (tableField.Order != null) field.Order = tableField.Order.GetValueOrDefault();
            if (tableField.Editable != null) field.IsReadOnly = !tableField.Editable.Value;
        }

        /// <summary>
        /// Applies layout overrides on top of ProcessField's defaults. A Left alignment is ignored,
        /// so a numeric column configured as Left keeps the Right alignment from SetType.
        /// </summary>
        private static void InitializeField(DetailGridField field, TableField tableField)
        {
            if (tableField.Width != null)
            {
                // Width and its unit are copied together, and only when a width is configured.
                field.Width = tableField.Width;
                field.WidthType = WidthType.em;
                field.WidthType = tableField.WidthType;
            }

            if (tableField.Sortable != null)
                field.Sortable = tableField.Sortable.GetValueOrDefault();

            if (tableField.Align != null)
            {
                if (tableField.Align.Value != HorizontalAlignment.Left)
                    field.Align = tableField.Align.Value;
            }
        }

        /// <summary>
        /// SetInnerText HTML-encodes the script, which is why ToHtml decodes the tag afterwards.
        /// </summary>
        private static string GetScriptTagWithDeatilTable(string scriptText)
        {
            var script = new TagBuilder("script");
            script.MergeAttribute("type", "text/javascript");
            script.SetInnerText(scriptText);
            return script.ToString();
        }

        /// <summary>
        /// Requests the "gridView" and "gridOptions" scripts through the JavaScript helper, builds
        /// the columns, and then renders the script. Because GridToHtml reads Fields,
        /// InitTableFields has to run before it. The output contains a hidden input named from the
        /// bound property's id, a marker span, the grid div whose id the script targets, and the
        /// script tag.
        /// </summary>
        public MvcHtmlString ToHtml()
        {
            var jsHelper = JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current);
            jsHelper.Std("gridView");
            jsHelper.Std("gridOptions");
            InitTableFields();

            var gridHtml = GridToHtml();

            var tableSpan = new TagBuilder("span");
            tableSpan.MergeAttribute("class", "gridViewId");
            tableSpan.MergeAttribute("table", TableName);
            tableSpan.MergeAttribute("type", "hidden");
            var gridDiv = new TagBuilder("div");
            gridDiv.MergeAttribute("id", TableName);
            gridDiv.MergeAttribute("class", "grid-view-widget");

            var hiddenSpan = HtmlHelper.HiddenEmpty(HtmlHelper.GetFullHtmlFieldId( ModelPropertyName));

            var scriptWithTableInit = GetScriptTagWithDeatilTable(gridHtml);
            // Decoding restores the quotes and angle brackets that SetInnerText encoded, so the
            // browser receives runnable JavaScript.
            var decodedNeedToReplace = scriptWithTableInit.HtmlDecode();


            return string.Concat(hiddenSpan, tableSpan, gridDiv, decodedNeedToReplace).ToMvcHtmlString();
             
        }

        /// <summary>
        /// Emits a function "&lt;TableName&gt;_builder" that takes a selector and runs on DOM
        /// ready. For "Items_table" it is called as Items_table_builder('#Items_table'). If called
        /// without InitTableFields, Fields is null and the grid gets no data columns.
        /// </summary>
        public string GridToHtml()
        {
            var script = PooledStringBuilder.Get();
            script.Append("function ").Append(TableName).Append("_builder(tabnam) { ");
            script.AppendLine("var gridView = braderex.moduleData[\"braderex.gridView\"].instance;");
            script.AppendLine("var gridEvents = braderex.moduleData[\"braderex.gridViewEvents\"].instance;");
            // Installs the gridView module's unsaved-data reader on every Kendo DataSource, so the
            // submit handler can call it on this grid's source.
            script.AppendLine("kendo.data.DataSource.prototype.GetUnsavedData = gridView.getUnsavedData;");
            script.Append("var modelData = [").Append(GetSavedDataAsJQueryObject()).AppendLine("]");
            script.Append("var parseFunc = ").AppendLine(string.IsNullOrWhiteSpace(ParseDataFuncName)
                ? "null"
                : ParseDataFuncName);
            script.Append(CreateGridJS());

            // The add-row footer is appended only when no element with class grid-add-new-row
            // exists, so running the builder again does not duplicate it.
            if ((CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanAdd) ==
                TableCRUDRightsAttribute.CRUDRights.CanAdd)
                script.Append(
                        "if (!$(tabnam).data('kendoGrid').table.parent().find('.grid-add-new-row').length) $(tabnam)")
                    .Append(
                        ".data('kendoGrid').table.parent().append('<div class=\"grid-add-new-row\"><span class=\"glyphicon glyphicon-quick-add\"></span><span class=\"add-new-row-description\">")
                    .Append(SR.AddRow).AppendLine("<span></div>'); ");
            // Removing the namespaced handler before adding it keeps a single beforeSubmit handler
            // per table when the builder runs more than once.
            script.Append("$(tabnam).parents(\"form\").off(\"beforeSubmit.").Append(TableName).AppendLine("\");");
            script.Append("$(tabnam).parents(\"form\").on(\"beforeSubmit.").Append(TableName).AppendLine("\", function() { ");
            script.AppendLine(GetDataBinder());
            script.AppendLine(" });");
            script.Append("gridView.hideButtonsForReadOnlyMode('").Append(TableName).AppendLine("');");
            script.AppendLine("};");
            script.Append("jQuery(function(){ ").Append(TableName).Append("_builder('#").Append(TableName).AppendLine("')});");

            return PooledStringBuilder.GetStringAndRelease(script);
        }

        /// <summary>
        /// Body of the beforeSubmit handler. It reads the grid's unsaved items, calls the optional
        /// pre-submit function with them, stores them in the gridView module, and serializes them
        /// with ModelPropertyName as prefix into the storage field. An empty field takes the new
        /// text. "a=1" plus "b=2" becomes "a=1&amp;b=2", and text already present is not appended
        /// again.
        /// </summary>
        private string GetDataBinder()
        {
            var beforeSubmitFunc = string.Empty;
            if (!string.IsNullOrWhiteSpace(BeforeSubmitFuncName))
                beforeSubmitFunc = BeforeSubmitFuncName + "(modifiedItems)";
            return @"
var data = $(tabnam).data(""kendoGrid"");
if(!data && console != undefined){
    console.log('Cannot find data for ' + tabnam);
    return;
}
var modifiedItems = data.dataSource.GetUnsavedData(" + DefaultIdFieldValue() + @");
if (console != undefined)
    console.log(""Data to save: "", modifiedItems);

" + beforeSubmitFunc + @"

braderex.moduleData[""braderex.gridView""].instance.setUpdatedModelData('" + ModelPropertyName + @"', modifiedItems);
var gv = $(""#mainCardForm #" + UpdatedDataStorage + @""");
var gvVal = gv.val();
var valuesToInsert = decodeURIComponent($.param($.postifyWithPrefix(modifiedItems, """ + ModelPropertyName +
                   @""")));
var v = (gvVal.toString().length > 0) ? (gvVal.toString().indexOf(valuesToInsert) >= 0 ? gvVal : gvVal + ""&"" + valuesToInsert) : valuesToInsert;
gv.val(v);
            ";
        }

        /// <summary>
        /// Builds the grid options. The data source gets modelData, the field schema and parseFunc.
        /// The command column is added only with CanDelete, and its delete button only with CanEdit
        /// as well. Editing settings and the edit event handler are emitted only with CanEdit.
        /// Data-binding and data-bound handlers are always wired.
        /// </summary>
        private string CreateGridJS()
        {
            var script = PooledStringBuilder.Get();

            script.AppendLine("$(tabnam).kendoGrid(")
                .AppendLine("{")
                .Append("    dataSource: gridView.getDataSource($(tabnam), modelData,")
                .AppendLine("{")
                .Append(GetTableFieldsForDataSource())
                .AppendLine("}, parseFunc),")
                .AppendLine("    pageable: true,")
                .AppendLine("    sortable: true,");

            script.AppendLine("    columns: [");
            script.Append("        ").AppendLine(GetTableFieldsForGrid());
            if ((CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanDelete) ==
                TableCRUDRightsAttribute.CRUDRights.CanDelete)
            {
                script.AppendLine("        ,{");
                script.AppendLine("            command: [");
                if ((CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanEdit) ==
                    TableCRUDRightsAttribute.CRUDRights.CanEdit)
                {
                    script.AppendLine("                { name:\"custom-edit\", template:");
                    script.Append("                         \"<a class='grid-control-btn ").Append("grid-view-delete")
                        .Append("' title='").Append(SR.Delete)
                        .AppendLine("'><span class='glyphicon glyphicon-remove'></span></a>\"}");
                }
                script.AppendLine("],");
                script.AppendLine("            title: \" \",");
                script.AppendLine("            width: \"35px\"");
                script.AppendLine("        }");
            }
            script.AppendLine("    ]");
            if ((CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanEdit) ==
                TableCRUDRightsAttribute.CRUDRights.CanEdit)
            {
                script.AppendLine(",editable: gridView.getEditableValues()");
                script.AppendLine(",edit: function(e) { gridEvents.onEdit(e); }");
            }
            script.AppendLine(",dataBinding: function(e) { gridEvents.onDataBinding(e); }");
            script.AppendLine(",dataBound: function(e) { gridEvents.onDataBound(e); }");
            script.AppendLine("});");
            return PooledStringBuilder.GetStringAndRelease(script);
        }

        /// <summary>
        /// Returns T from the model type's IEnumerable&lt;T&gt; interface, or null when it has
        /// none, so a plain non-generic list gives no item type.
        /// </summary>
        private Type GetTableItemType()
        {
            var genericList = ModelMetadata.ModelType.GetImplementedGenericInterface(typeof(IEnumerable<>));
            return genericList == null || !genericList.IsGenericType ? null : genericList.GetGenericArguments()[0];
        }

        /// <summary>
        /// Dots become underscores before the helper adds the form prefix: "Order.Lines" becomes
        /// "Order_Lines_table" before prefixing.
        /// </summary>
        private string GenerateTableName()
        {
            return HtmlHelper.GetFullHtmlFieldId(ModelPropertyName.Replace('.', '_') + "_table");
        }

        private Type GetIdFieldType()
        {
            var itemType = TableItemType;
            return itemType == null ? null : itemType.GetListIdPropertyType();
        }

        /// <summary>
        /// Runs at most once, and not at all when the model value is null. OfType skips null
        /// entries, so modelItem is null only when no non-null row exists. In that case metadata
        /// comes from a new instance of the item type, which Activator can only create for a type
        /// with a public parameterless constructor. Otherwise it comes from the view's metadata for
        /// "&lt;property&gt;[0]".
        /// </summary>
        private void InitTableFields()
        {
            if (Fields!=null || Model==null)
                return;
            var modelItem = Model.OfType<object>().FirstOrDefault();
            Fields = new List<DetailGridField>();

            var extenderTemplateNameStart = BasePropertyHelper.GetExtendersNameOfEntityWithExtenders() + "[";

            // Operator precedence makes this (name contains "<extenders>[" and "].Value." after
            // its first character) or (the container type is an entity extender).
            var mayBeExtender = ModelPropertyName.IndexOf(extenderTemplateNameStart, StringComparison.InvariantCulture) >= 0 && ModelPropertyName.IndexOf("].Value.", StringComparison.InvariantCulture)>0 || ModelMetadata.ContainerType.IsEntityExtender();

            var metadatas = modelItem == null ? 
                mayBeExtender ? GetExtenderFieldsMetadata(Activator.CreateInstance(TableItemType)) : ModelMetadataProviders.Current.GetMetadataForProperties(Activator.CreateInstance(TableItemType), TableItemType)
         :   mayBeExtender ? GetExtenderFieldsMetadata(HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(ModelPropertyName + "[0]").Model) : HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(ModelPropertyName + "[0]").Properties;

            // Duplicate property names keep only their first metadata, so each column name is
            // bound once.
            metadatas = metadatas.GroupBy(x => x.PropertyName,(key,grp) => grp.First() );

            BindFields(metadatas.ToArray());
        }

        /// <summary>
        /// The entity provider receives the bound property name and a true flag; any other provider
        /// gets the standard per-property call.
        /// </summary>
        private IEnumerable<ModelMetadata> GetExtenderFieldsMetadata(object model)
        {
            var provider = ModelMetadataProviders.Current;
            var entityModelMetadataProvider = provider as EntityModelMetadataProvider;
            return entityModelMetadataProvider != null ? entityModelMetadataProvider.GetMetadataForProperties(model,
                TableItemType, ModelMetadata.PropertyName, true) : provider.GetMetadataForProperties(model, TableItemType);
        }

        /// <summary>
        /// With CanEdit, an action column with hidden accept and cancel buttons and an edit button
        /// comes first. A row-number column showing gridRowDisplayProperty follows, then the data
        /// columns in Order. AddCommaTo is called before each data column.
        /// </summary>
        private string GetTableFieldsForGrid()
        {
            if (Fields == null) return string.Empty;
            var script = PooledStringBuilder.Get();
            if ((CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanEdit) ==
                TableCRUDRightsAttribute.CRUDRights.CanEdit)
            {
                script.AppendLine("{ title: '', template: ");
                script.Append(
                        "          \"<a class='color-magenta grid-control-btn ")
                    .Append("grid-view-accept")
                    .Append(" hidden' title='")
                    .Append(SR.Accept)
                    .AppendLine("'><span class='glyphicon glyphicon-save'></span></a>\"+");
                script.Append("          \"<a class='grid-control-btn ").Append("grid-view-cancel").Append(" hidden' title='")
                    .Append(SR.Cancel).AppendLine("'><span class='glyphicon glyphicon-close'></span></a>\"+");
                script.Append("          \"<a class='grid-control-btn ").Append("grid-view-edit").Append("' title='")
                    .Append(SR.Edit).AppendLine("'><span class='glyphicon glyphicon-pencil'></span></a>\"");
                script.AppendLine(", width: 50}, ");
            }

            script.AppendLine("{ title: '#', template: '#= data.gridRowDisplayProperty #', width: 35}");
            foreach (var field in Fields.OrderBy(f => f.Order))
            {
                DetailGridField.AddCommaTo(script);
                script.Append(field.ColumnToString());
            }

            return PooledStringBuilder.GetStringAndRelease(script);
        }



        /// <summary>
        /// Field definitions for the data source schema, in the same Order as the columns. Each is
        /// rendered with the current CRUD rights.
        /// </summary>
        private string GetTableFieldsForDataSource()
        {
            if (Fields == null) return string.Empty;
            var script = PooledStringBuilder.Get();
            foreach (var field in Fields.OrderBy(f => f.Order))
            {
                DetailGridField.AddCommaTo(script);
                script.Append(field.ToStringForDS(CRUDRights));
            }

            return PooledStringBuilder.GetStringAndRelease(script);
        }

        /// <summary>
        /// Serializes each non-null row as an object literal with a fresh random Guid and a 1-based
        /// gridRowDisplayProperty, followed by its properties. An empty string, giving "var
        /// modelData = []", results when the model is null or has no rows. It also results when a
        /// row's metadata has no properties.
        /// </summary>
        private string GetSavedDataAsJQueryObject()
        {
            if (Model == null) return string.Empty;
            var recordsList = Model.OfType<object>().Where(modelItem => modelItem!=null).ToList();
            if (recordsList.Count == 0) return string.Empty;
            var script = PooledStringBuilder.Get();
            for (var rowIdx = 0; rowIdx < recordsList.Count; ++rowIdx)
            {
                var fullItemPropertyName = ModelPropertyName + "[" + rowIdx.ToStringInvariant() + "]";
                var itemMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(fullItemPropertyName);
                if (itemMetadata!=null)
                {
                    var itemPropertiesMetadata = itemMetadata.Properties;
                    if (itemPropertiesMetadata == null) return string.Empty;
                    script.Append('{');
                    script.Append("Guid: '").Append(Guid.NewGuid().ToString().ToLowerInvariant()).Append("',");
                    script.AppendFormat(Cult.Inv(), "{0}: {1}, ", "gridRowDisplayProperty", (rowIdx + 1)
                        .ToStringInvariant());
                    AddPropertiesData(itemPropertiesMetadata, script, recordsList[rowIdx]);
                    // Drops the comma left after the row's last property.
                    if (script.Length > 0) script.Remove(script.Length - 1, 1);
                    script.Append("},");
                }
            }

            // Drops the comma after the last row object.
            if (script.Length > 0) script.Remove(script.Length - 1, 1);
            return PooledStringBuilder.GetStringAndRelease(script);
        }

        /// <summary>
        /// Appends "name: value," pairs for one row. Nested custom complex types recurse with the
        /// "__" prefix and their own model, and those of CustomType.Table are skipped. Owner
        /// properties of child entities are skipped as well.
        /// </summary>
        private void AddPropertiesData(IEnumerable<ModelMetadata> properties,StringBuilder sb,object rowData,string prefix=null)
        {
            var pref = string.IsNullOrWhiteSpace(prefix) ? prefix : prefix + "__";
            foreach (var item in properties)
            {
                var propName = pref + item.PropertyName;
                // For a lookup column, the display text is emitted as an extra "<Name>_Display"
                // member before the key itself. It is read from the related entity that the row
                // holds under the property name without suffixes, and nothing is emitted when that
                // entity is null.
                if ( item.TemplateHint!=null )
                {
                    var tableField = Fields.FirstOrDefault(tf => string.CompareOrdinal(tf.PropertyName, propName) == 0);
                    if (tableField?.LookupField != null)
                    {
                        var targetPropName = tableField.PropertyName.GetPropertyWoSuffixes();
                        var rowDataProperty = rowData.GetType().GetPropertyOrRaise(targetPropName);
                        var rowDataPropertyValue = rowDataProperty.GetValue(rowData);
                        if ( rowDataPropertyValue!=null ) {
                            var foreignKeyDisplayValue = tableField.LookupField.DisplayProperty.GetPropertyValueForEntityObject(rowDataPropertyValue);
                            sb.AppendLine().AppendFormat(Cult.Inv(), "{0} : \"{1}\",", tableField.LookupField.DataSourceDisplayField,
                                HttpUtility.JavaScriptStringEncode(Convert.ToString(foreignKeyDisplayValue, Cult.Inv())));
                        }
                    }
                }

                if (IsOwnerProperty(item)) continue;

                CustomType customType;
                if ( item.IsCustomComplexType(propName, out customType) && item.IsComplexType)
                {
                    if ( CustomType.Table != customType ) {
                        AddPropertiesData(item.Properties, sb, item.Model, propName);
                    }
                    continue;
                }
                sb.Append(propName).Append(": ");

                // Strings are single-quoted and JavaScript-escaped; null becomes ''.
                if (item.ModelType == typeof(string))
                {
                    var tmp = (item.Model == null
                        ? string.Empty
                        : HttpUtility.JavaScriptStringEncode(item.Model.ToString()));
                    sb.Append('\'').Append(tmp).Append('\'');
                }
                else if (item.ModelType == typeof(Guid) || item.ModelType == typeof(Guid?))
                    sb.Append('"').Append(item.Model).Append('"');
                else if (item.ModelType == typeof(DateTime) || item.ModelType == typeof(DateTime?))
                {
                    // Dates are written as quoted strings in the user's date-number culture, no date
                    // (a nullable one's null) as an empty string.
                    var dateStr = item.Model == null ? string.Empty : ((DateTime) item.Model).ToString(Tech.BL.Localization.UserCultureLocalizationHelper.GetDateNumberCulture());
                    sb.Append('"').Append(dateStr).Append('"');
                }
                else if (item.ModelType == typeof(bool) || item.ModelType == typeof(bool?))
                {
                    // A null bool? is written as an empty quoted string; otherwise true or false
                    // in lower case.
                    if ( item.Model == null ) sb.Append('"').Append(item.Model).Append('"');
                    else sb.Append(item.Model.ToString().ToLowerInvariant());
                }
                else if (item.ModelType == typeof(long) || item.ModelType == typeof(long?))
                {
                    if (item.Model == null) sb.Append("undefined");
                    else
                    {
                        var numberValue = item.Model.ToString();
                        // Values longer than 15 characters, counting a minus sign, are quoted so
                        // that JavaScript's double-precision numbers cannot round them.
                        // 1234567890123456 is sent as "1234567890123456".
                        if (numberValue.Length > 15) sb.Append('"').Append(numberValue).Append('"');
                        else sb.Append(((long) item.Model).ToString(new NumberFormatInfo()));
                    }
                }
                else if (item.ModelType == typeof(decimal) || item.ModelType == typeof(decimal?))
                {
                    // A fresh NumberFormatInfo uses "." as the decimal separator and no grouping,
                    // whatever the thread culture; null becomes undefined.
                    sb.Append(item.Model == null ? "undefined" : ((decimal)item.Model).ToString(new NumberFormatInfo()));
                }
                else if (item.ModelType == typeof(int) || item.ModelType == typeof(int?))
                {
                    sb.Append(item.Model == null ? "undefined" : ((int)item.Model).ToString(new NumberFormatInfo()));
                }
                else if (item.ModelType.IsGenericType && item.Model == null)
                {
                    var realPropertyType = item.ModelType.GetGenericArguments()[0];
                    if (realPropertyType.IsSubclassOf(typeof(ValueType)) && item.PropertyName.Contains("Id"))
                        sb.Append("\"\"");
                    else sb.Append(realPropertyType.GetDefault());
                }
                else if (item.ModelType.IsEnum)
                {
                    // Enums are sent as their quoted numeric value: a member whose value is 2 is
                    // written as "2".
                    var value = item.Model.ToString();
                    var type = Enum.GetUnderlyingType(item.ModelType);
                    if (item.ModelType!=type)
                        value = Convert.ChangeType(item.Model, type).ToString();
                    sb.Append('"'+value+'"');
                }
                else sb.Append(item.Model ?? "\"\"");

                sb.Append(',');
            }
        }

        /// <summary>
        /// Fills drop-down options only for Combobox columns whose TemplateHint names an
        /// AdditionalValues entry. An ISelectListEntity supplies its list directly. A
        /// DropDownListEntityAttribute is first switched to the enum's underlying values and then
        /// supplies its filtered list.
        /// </summary>
        private static void SetFieldOptions(ModelMetadata field,DetailGridField detailGridField)
        {
            if (field == null || IsOwnerProperty(field))
                return;
            object options;
            var templateHits = field.TemplateHint;
            if ( templateHits!=null && field.AdditionalValues.TryGetValue( templateHits, out options ) )
            {
                if (detailGridField.Type == DetailFieldType.Combobox)
                {
                    var selectListEntity = options as ISelectListEntity;
                    if (selectListEntity != null) detailGridField.Options = selectListEntity.SelectList;
                    else
                    {
                        var attr = options as DropDownListEntityAttribute;
                        
                        if (attr != null)
                        {
                            attr.SetToUseEnumUnderlayingType();
                            detailGridField.Options = attr.GetFilteredSelectList();
                        }
                    }
                }
                else return;
            }
        }

        /// <summary>
        /// Only properties of child entities can be owner properties: either the owner name itself
        /// or its "_DDL_Id" form. For "Parent_DDL_Id" the index is 6, and "Parent_" including the
        /// underscore is checked. idx &gt; 0 excludes names that start with the suffix.
        /// </summary>
        private static bool IsOwnerProperty(ModelMetadata field)
        {
            if (!field.ContainerType.IsChildEntity()) return false;
            var propertyName = field.PropertyName;
            if (propertyName.IsChildOwnerPropertyName()) return true;
            var idx = propertyName.IndexOf("_DDL_Id", StringComparison.Ordinal);
            return idx > 0 && (propertyName.Substring(0, idx + 1)).IsChildOwnerPropertyName();
        }
        
        /// <summary>
        /// Returns None when no form context exists. Otherwise it combines ClientValidationType
        /// flags from the form context's rules whose type matches an enum name exactly (ordinal),
        /// and then from the client rules of the registered validators.
        /// </summary>
        private ClientValidationType GetValidationFromModelMetadata(ModelMetadata field)
        {
            ClientValidationType validation = ClientValidationType.None;
            if (HtmlHelper.ViewContext?.FormContext == null) return ClientValidationType.None;
            var validationMetaData =
                HtmlHelper.ViewContext.FormContext.GetValidationMetadataForField(field.PropertyName, true);
            var clientRules = FastEnumUtility.FastEnum.GetNames<ClientValidationType>().ToList();
            var typeNames = validationMetaData.ValidationRules
                .Select(rule => clientRules.Find(r => string.CompareOrdinal(rule.ValidationType, r) == 0))
                .Where(n => !string.IsNullOrWhiteSpace(n));
            foreach (var name in typeNames)
            {
                ClientValidationType type;
                if (FastEnumUtility.FastEnum.TryParse(name, out type))
                    validation |= type;
            }

            // Names that TryParse cannot map to ClientValidationType add no flag.
            foreach (var rule in System.Web.Mvc.ModelValidatorProviders.Providers
                .GetValidators(field, HtmlHelper.ViewContext).SelectMany(v => v.GetClientValidationRules()).OfType<ModelClientValidationRule>())
            {
                if (clientRules.Find(r => string.CompareOrdinal(r, rule.ValidationType) != 0) != null)
                {
                    ClientValidationType validationType;
                    if (FastEnumUtility.FastEnum.TryParse(rule.ValidationType, out validationType))
                        validation |= validationType;
                }
            }
            return validation;
        }

        /// <summary>
        /// Stores the combined client validation flags on the column for its rendering.
        /// </summary>
        private void SetFieldValidationType(ModelMetadata sourceField, DetailGridField detailGridField)
        {
            detailGridField.Validation = GetValidationFromModelMetadata(sourceField);
        }


    }
}
