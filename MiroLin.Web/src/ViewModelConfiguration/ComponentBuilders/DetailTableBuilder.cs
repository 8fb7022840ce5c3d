/*
 * Builds the HTML and inline JavaScript for an editable detail grid (a Kendo grid) bound to a
 * collection property of the view model. The caller sets the property name and, if needed, the
 * table name, id field, storage element and submit event through the fluent setters, then calls
 * ToHtml. Most settings are read lazily from the property's ModelMetadata.AdditionalValues and
 * cached in private fields, with computed defaults as a fallback. The columns come from the row
 * type's metadata through InitTableFields and BindFields, and are shaped by the "FieldName_"
 * entries parsed in GetTableFieldsList. The rows are serialized into a JS array literal, and a
 * handler on the form's submit event writes the changed rows into a hidden input as query-string
 * pairs.
 */
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web.Mvc;
    using System.Web.Script.Serialization;
    using System.Web.WebPages;
    using BL;
    using FastEnumUtility;
    using HtmlExtensions;
    using Tech.BL.Localization;
    using Metadata;
    using MiroLin.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using CardGenerationManagement;
    using ViewModels;

    /// <summary>
    /// Each instance serves one table and caches everything it computes, so it is meant to be
    /// configured once and then rendered.
    /// </summary>
    public class DetailTableBuilder
    {
        /// <summary>
        /// Default table data storage
        /// </summary>
        private const string DEF_UPDATED_DATA_STORAGE = "updatedData";

        /// <summary>
        /// Default name of JS function to call before submit
        /// </summary>
        private const string DEF_BEFORE_SUBMIT_FUNC_NAME = "beforeSubmit";

        /// <summary>
        /// Each of the backing fields below caches a lazily computed property; null (or Undefined
        /// for the rights) means the value has not been resolved yet.
        /// </summary>
        private ModelMetadata _modelMetadata;

        private IEnumerable _model;

        private Type _tableItemType;

        private string _idFieldName;

        /// <summary>
        /// Undefined is the sentinel for a value not yet resolved; CRUDRights replaces it with
        /// ReadOnly or with the value from metadata on first read.
        /// </summary>
        private TableCRUDRightsAttribute.CRUDRights _mCrudRights;

        private Type _mIdFieldType;

        private string _tableName;

        private string _updatedDataStorage;

        private string _beforeSubmitFuncName;

        /// <summary>
        /// Parsed "FieldName_" overrides from metadata, built once by GetTableFieldsList.
        /// </summary>
        private IList<TableField> _tableFields;

        private DetailTableBuilder()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="htmlHelper">Passed html helper</param>
        public DetailTableBuilder(HtmlHelper htmlHelper, bool a)
        {
            // The helper supplies the ViewData metadata, the field-id generation and the form
            // validation context that everything else reads.
            this.HtmlHelper = htmlHelper ?? throw new ArgumentNullException(nameof(htmlHelper));
        }

        #region Properties

        /// <summary>
        /// Passed html helper
        /// </summary>
        private HtmlHelper HtmlHelper { get; }

        /// <summary>
        /// Stays null until InitTableFields runs; ProcessField appends a column to it for each
        /// field that has a matching TableField.
        /// </summary>
        protected IList<DetailTableField> Fields { get; private set; }

        protected string ModelPropertyName { get; set; }

        /// <summary>
        /// Needs ModelPropertyName to be set first. A null lookup result is not cached, so the
        /// lookup repeats on every access until it succeeds.
        /// </summary>
        private ModelMetadata ModelMetadata => this._modelMetadata ??
                                               (this._modelMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(this.ModelPropertyName, false));

        private IEnumerable Model
        {
            get
            {
                // The collection is taken from the property metadata's Model; a value that is not
                // IEnumerable leaves this null, which GetDataAsJQueryObject treats as an empty
                // table.
                if (this._model == null && this.ModelMetadata != null)
                {
                    this._model = this.ModelMetadata.Model as IEnumerable;
                }

                return this._model;
            }
        }

        private Type TableItemType => this._tableItemType ?? (this._tableItemType = this.GetTableItemType());

        protected string IdFieldName
        {
            get
            {
                // The order of precedence is: a value set through SetIdFieldName, then the
                // "IdFieldName" metadata entry if it is a string, then the id property of the row
                // type found by GetIdFieldName.
                if (this._idFieldName == null && this.ModelMetadata.AdditionalValues.TryGetValue(nameof(this.IdFieldName), out var propetyValue))
                {
                    this._idFieldName = propetyValue as string;
                }

                // GetIdFieldName returns an empty string rather than null when the row type is
                // unknown, so that result is cached as well.
                return this._idFieldName ?? (this._idFieldName = this.GetIdFieldName());
            }

            set
            {
                this._idFieldName = value;
            }
        }

        protected TableCRUDRightsAttribute.CRUDRights CRUDRights
        {
            get
            {
                // Once the value has been resolved it can no longer be Undefined, so later reads
                // return here without touching metadata.
                if (this._mCrudRights != TableCRUDRightsAttribute.CRUDRights.Undefined)
                {
                    return this._mCrudRights;
                }

                // ReadOnly is the default when metadata has no "CRUDRigts" entry or holds a value
                // of another type.
                this._mCrudRights = TableCRUDRightsAttribute.CRUDRights.ReadOnly;

                // The key is looked up exactly as spelled here; an entry under any other spelling
                // is ignored.
                if (!this.ModelMetadata.AdditionalValues.TryGetValue("CRUDRigts", out var crudRightsValue))
                {
                    return this._mCrudRights;
                }

                if (crudRightsValue is TableCRUDRightsAttribute.CRUDRights rValue)
                {
                    this._mCrudRights = rValue;
                }

                return this._mCrudRights;
            }
        }

        protected Type IdFieldType
        {
            get
            {
                return this._mIdFieldType ?? (this._mIdFieldType = this.GetIdFieldType());
            }

            set
            {
                this._mIdFieldType = value;
            }
        }

        /// <summary>
        /// This is the id value the client script passes to GetUnsavedData: quoted Guid.Empty for
        /// Guid keys, and 0 for any other key type (including an unknown one, since IdFieldType is
        /// then null).
        /// </summary>
        private string DefaultIdFieldValue()
        {
            return this.IdFieldType == typeof(Guid) ? "\"" + Guid.Empty + "\"" : "0";
        }

        protected string TableName
        {
            get
            {
                // The "Name" metadata entry is used only when SetName was not called; a non-string
                // entry falls through to the generated name.
                if (this._tableName == null && this.ModelMetadata.AdditionalValues.TryGetValue("Name", out var itemTableName))
                {
                    this._tableName = itemTableName as string;
                }

                // For example, a ModelPropertyName of "Order.Lines" becomes "Order_Lines_table"
                // before GetFullHtmlFieldId turns it into the final id.
                return this._tableName ?? (this._tableName = this.GenerateTableName());
            }

            private set
            {
                this._tableName = value;
            }
        }

        /// <summary>
        /// Default place where to store data of detail tables for wcf dataservice controller
        /// </summary>
        protected string UpdatedDataStorage
        {
            get
            {
                if (this._updatedDataStorage == null && this.ModelMetadata.AdditionalValues.TryGetValue("UpdatedDataStorage", out var itemUpdatedDataStorage))
                {
                    this._updatedDataStorage = itemUpdatedDataStorage as string;
                }

                // The default "updatedData" is the id of the hidden input that GetDataBinder's
                // script writes the changed rows into.
                return this._updatedDataStorage ?? (this._updatedDataStorage = DEF_UPDATED_DATA_STORAGE);
            }

            private set
            {
                this._updatedDataStorage = value;
            }
        }

        /// <summary>
        /// Defines name of function to call before submit
        /// </summary>
        protected string BeforeSubmitFuncName
        {
            get
            {
                if (this._beforeSubmitFuncName == null && this.ModelMetadata.AdditionalValues.TryGetValue("BeforeSubmitFuncName", out var itemBeforeSubmitFuncName))
                {
                    this._beforeSubmitFuncName = itemBeforeSubmitFuncName as string;
                }

                // The name is used as a jQuery event name on the enclosing form, not as a function
                // name (see GridToHtml).
                return this._beforeSubmitFuncName ?? (this._beforeSubmitFuncName = DEF_BEFORE_SUBMIT_FUNC_NAME);
            }

            set
            {
                this._beforeSubmitFuncName = value;
            }
        }

        protected IList<TableField> TableFields
        {
            get
            {
                // The list is parsed once per builder, so changes made to the metadata after the
                // first access are not seen.
                return this._tableFields ?? (this._tableFields = this.GetTableFieldsList());
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// SHOULD BE CALLED
        /// Sets the name of the deatil table
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>DetailTableBuilder instance with updated name</returns>
        public DetailTableBuilder SetName(string tableName)
        {
            this.TableName = tableName;
            return this;
        }

        public DetailTableBuilder SetIdFieldName(string fieldName)
        {
            this.IdFieldName = fieldName;
            return this;
        }

        /// <summary>
        /// SHOULD BE CALLED
        /// Sets the name of the model property
        /// </summary>
        /// <param name="propertyName">Name of the model property</param>
        /// <returns>DetailTableBuilder instance with updated property name</returns>
        public DetailTableBuilder SetModelPropertyName(string propertyName)
        {
            // This must be set before any metadata-driven property is read, because ModelMetadata
            // resolves through this name.
            this.ModelPropertyName = propertyName;
            return this;
        }

        /// <summary>
        /// Specify name of a function to be called before submit
        /// </summary>
        public DetailTableBuilder SetBeforeSubmitFuncName(string funcName)
        {
            this.BeforeSubmitFuncName = funcName;
            return this;
        }

        /// <summary>
        /// Specify default WCF data service storage key
        /// </summary>
        public DetailTableBuilder SetUpdatedDataStorage(string className)
        {
            this.UpdatedDataStorage = className;
            return this;
        }

        /// <summary>
        /// SHOULD BE CALLED
        /// Binds passed fields to detail
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public DetailTableBuilder BindFields(ModelMetadata[] fields, string prefix = null)
        {
            // With no fields, nothing is added, so Fields stays as it was (possibly empty).
            if (fields == null || fields.Length == 0)
            {
                return this;
            }

            // When there is no prefix, pref stays null and concatenating it adds nothing. For
            // example, a top-level "Address" stays "Address", and its nested "City" becomes
            // "Address__City".
            string pref = String.IsNullOrWhiteSpace(prefix) ? prefix : prefix + "__";

            // Overrides from TableFields (Order, DisplayName, IsReadOnly) are applied to every
            // field first, so the OrderBy below sorts by the overridden Order values.
            Array.ForEach(fields, f => this.InitializeField(f, pref));

            foreach (ModelMetadata field in fields.OrderBy(f => f.Order))
            {
                string currFieldFullName = pref + field.PropertyName;
                // The id column is dropped only when it is hidden; a visible id field is still
                // processed like any other field.
                if (String.CompareOrdinal(currFieldFullName, this.IdFieldName) == 0 && field.HideSurroundingHtml)
                {
                    continue;
                }

                if (field.HideSurroundingHtml || IsOwnerProperty(field))
                {
                    continue;
                }

                // Plain fields and fields that are not complex become columns. Custom complex
                // types recurse, so their properties become flattened "parent__child" columns.
                if (!ModelMetadataExtentions.IsCustomComplexType(field, currFieldFullName, out var customType) || !field.IsComplexType)
                {
                    // In read-only mode a single-select lookup is passed with its custom type, so
                    // ProcessField matches it loosely and shows it as a text column; in edit mode
                    // it stays a normal (combobox) field.
                    if (!this.IsEditMode() && customType == CustomType.SingleSelectLookup)
                    {
                        this.ProcessField(field, currFieldFullName, customType);
                    }
                    else
                    {
                        this.ProcessField(field, currFieldFullName);
                    }
                }
                else
                {
                    // The recursive call appends to the same Fields list and applies the same
                    // skipping rules to the nested properties.
                    this.BindFields(field.Properties.ToArray(), currFieldFullName);
                }
            }

            return this;
        }
        #endregion

        #region Private methods
        private bool IsEditMode()
        {
            // CRUDRights is treated as a flag set, so edit mode needs every bit of CanEdit to be
            // present.
            return (this.CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanEdit) == TableCRUDRightsAttribute.CRUDRights.CanEdit;
        }

        private void ProcessField(ModelMetadata field, string propName, CustomType? customType = null)
        {
            string propNameWOsuffix = GetFieldNameWOsuffix(propName);

            // A lookup passed with a custom type matches any TableField whose name contains the
            // stripped property name, which takes the first hit in list order. Other fields need
            // an exact ordinal match. A field with no TableField gets no column.
            TableField tf = (customType.HasValue
                    ? this.TableFields.FirstOrDefault(t => t.Name.Contains(propNameWOsuffix))
                    : this.TableFields.FirstOrDefault(t => String.CompareOrdinal(t.Name, propNameWOsuffix) == 0)
                );

            if (tf == null)
            {
                // DO NOT ADD
                return;
            }

            Type fieldType = field.ModelType;

            // A read-only lookup is shown as text under the TableField's name, which matches the
            // key AddSingleSelectLookupValue writes into the row data.
            if (customType == CustomType.SingleSelectLookup)
            {
                fieldType = typeof(string);
                propName = tf.Name;
            }

            // The column type follows this order of precedence: the configured Type, then Boolean
            // for bool, then Combobox for combo lookup types, then String. The display name falls
            // back to the localized caption of the property.
            var fld = new DetailTableField(propName)
            {
                DisplayName = tf.DisplayName ?? MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(field.ContainerType, field.PropertyName, field.PropertyName),
                Editable = true,
                Type = tf.Type ?? (fieldType == typeof(bool) ? DetailFieldType.Boolean : fieldType.IsComboLookupType(propName) ? DetailFieldType.Combobox : DetailFieldType.String),
                Order = field.Order,
                DefaultValue = tf.DefaultValue
            };

            // Only combobox columns record the id type of their options.
            if (fld.Type == DetailFieldType.Combobox)
            {
                fld.ComboIdType = fieldType;
            }

            // By default only String columns are sortable; InitializeField below can change this
            // from the TableField.
            fld.Sortable = fld.Type == DetailFieldType.String;

            // The options and validation are set after the column type is known, because
            // SetFieldOptions acts only on Combobox columns. InitializeField then applies the
            // remaining TableField overrides, which can still change Type and Sortable.
            SetFieldOptions(field, fld);
            SetFieldValidationType(field, fld);
            InitializeField(fld, tf);

            this.Fields.Add(fld);
        }

        private IList<TableField> GetTableFieldsList()
        {
            // The prefix "FieldName_" is 10 characters long, so each name starts at index 10.
            int startIdx = ("FieldName_").Length;
            // Each key is split at its last underscore. For example,
            // "FieldName_Address__City_Order" gives FullName "Address__City" and Property
            // "_Order". Keys are expected to carry both a name and a property part after the
            // prefix.
            var fieldNamesKeys = this.ModelMetadata.AdditionalValues.Keys.Where(
                    k => k.StartsWith("FieldName_", StringComparison.InvariantCulture)
                ).Select(key => new { key, propIdx = key.LastIndexOf('_') })
                .Select(
                    t => new
                    {
                        t.key,
                        FullName = t.key.Substring(startIdx, t.propIdx - startIdx),
                        Property = t.key.Substring(t.propIdx, t.key.Length - t.propIdx)
                    }
                );

            IList<TableField> ret = new List<TableField>();

            // All the entries for one field name are merged into a single TableField; property
            // names that are not listed in the switch are ignored.
            foreach (var fld in fieldNamesKeys.GroupBy(k => k.FullName))
            {
                TableField tf = new TableField { Name = fld.Key };

                foreach (var prop in fld)
                {
                    // The "as" casts leave a setting null when the stored value has a different
                    // type. DisplayName and DefaultValue accept any value through ToString.
                    object propValue = this.ModelMetadata.AdditionalValues[prop.key];

                    switch (prop.Property)
                    {
                        case "_DisplayName" :
                            tf.DisplayName = propValue.ToString();
                            break;
                        case "_DefaultValue" :
                            tf.DefaultValue = propValue.ToString();
                            break;
                        case "_Order":
                            tf.Order = propValue as int?;
                            break;
                        case "_Editable":
                            tf.Editable = propValue as bool?;
                            break;
                        case "_Width":
                            tf.Width = propValue as decimal?;
                            break;
                        case "_WidthType":
                            tf.WidthType = ((WidthType?)propValue).GetValueOrDefault();
                            break;
                        case "_Align":
                            tf.Align = propValue as HorizontalAlignment?;
                            break;
                        case "_Type":
                            tf.Type = propValue as DetailFieldType?;
                            break;
                        case "_Sortable":
                            tf.Sortable = propValue as bool?;
                            break;
                        case "_Format":
                            tf.Format = propValue as string;
                            break;
                    }

                }
                ret.Add(tf);
            }

            return ret;
        }

        private static string GetFieldNameWOsuffix(string propertyName, string suffix)
        {
            // The name is cut at the last occurrence of the suffix. For example, "Country_DDL_Id"
            // with the suffix "_DDL_Id" gives "Country"; a name without the suffix is returned
            // unchanged.
            int lastUnderline = propertyName.LastIndexOf(suffix, StringComparison.InvariantCulture);
            if (lastUnderline >= 0)
            {
                return propertyName.Substring(0, lastUnderline);
            }
            return propertyName;
        }

        private static string GetFieldNameWOsuffix(string propertyName)
        {
            // "_DDL_Id" is stripped first and then "_SSL_Id", so lookup id properties match the
            // TableField named after their base property.
            return GetFieldNameWOsuffix(GetFieldNameWOsuffix(propertyName, "_DDL_Id"), "_SSL_Id");
        }

        private void InitializeField(ModelMetadata field, string prefix)
        {
            // The prefix passed here already ends in "__" when the field is nested, so the name
            // matches the flattened TableField names.
            string fieldName = prefix + GetFieldNameWOsuffix(field.PropertyName);
            TableField tf = this.TableFields.FirstOrDefault(t => String.CompareOrdinal(t.Name, fieldName) == 0);
            if (tf == null)
            {
                // DO NOT ADD
                return;
            }

            // DisplayName is overwritten even when the TableField has none, which leaves it null.
            // ProcessField then falls back to the localized caption.
            field.DisplayName = tf.DisplayName;
            if (tf.Order != null)
            {
                field.Order = tf.Order.GetValueOrDefault();
            }

            // A TableField with Editable false marks the metadata read-only; when Editable is
            // absent, IsReadOnly is left untouched.
            if (tf.Editable != null)
            {
                field.IsReadOnly = !(tf.Editable ?? false);
            }
        }

        private static void InitializeField(DetailTableField field, TableField tableField)
        {
            // Only the overrides that are present are copied, so defaults set in ProcessField
            // survive when a setting is missing. The column's width type ends up as the
            // TableField's WidthType.
            if (tableField.Width != null)
            {
                field.With = tableField.Width;
                field.WidthType = WidthType.em;
                field.WidthType = tableField.WidthType;
            }

            if (tableField.Align != null)
            {
                field.Align = tableField.Align;
            }

            if (tableField.Type != null)
            {
                field.Type = tableField.Type.GetValueOrDefault();
            }

            if (tableField.Sortable != null)
            {
                field.Sortable = tableField.Sortable.GetValueOrDefault();
            }

            if (tableField.Editable != null)
            {
                // The ?? true never applies here, since the surrounding check already guarantees a
                // value.
                field.Editable = tableField.Editable ?? true;
            }

            if (tableField.Format != null)
            {
                field.Format = tableField.Format;
            }
        }


        /// <summary>
        /// Wrap text passed by calling <paramref name="scriptText"/> in &lt;script type='texr/javascript'&gt;&lt;/script&gt; tag
        /// </summary>
        /// <param name="scriptText">Script text</param>
        /// <returns>Script text wrapped with &lt;script type='texr/javascript'&gt;&lt;/script&gt; tag</returns>
        private static string GetScriptTagWithDeatilTable(string scriptText)
        {
            TagBuilder tagScript = new TagBuilder("script");
            tagScript.MergeAttribute("type", "text/javascript");
            // SetInnerText HTML-encodes the script; ToHtml passes the resulting tag through
            // HtmlDecode before output.
            tagScript.SetInnerText(scriptText);
            return tagScript.ToString();
        }
        #endregion

        #region Build and render
        /// <summary>
        /// Render as HTML with all what is needed
        /// </summary>
        /// <returns>Rendered detailTable, you can get string by calling ToString()</returns>
        public MvcHtmlString ToHtml()
        {
            JavascriptHelper h = JavascriptHelper.Create(WebPageContext.Current);
            // These script modules are registered for the page because the generated script uses
            // braderex.detailTable and the grid options.
            h.Std("detailTable");
            h.Std("gridOptions");

            // The script is generated first; it also triggers InitTableFields through the column
            // builders, so Fields is filled before the markup is assembled.
            string script = this.GridToHtml();

            //// Creating of span tag to place table's name there
            TagBuilder tagSpan = new TagBuilder("span");
            tagSpan.MergeAttribute("class", "detailTableId");
            // The span records the table name so that client code can find the table by its class
            // "detailTableId".
            tagSpan.MergeAttribute("table", this.TableName);
            tagSpan.MergeAttribute("type", "hidden");

            //// Creating detail table widget object(kendo grid)
            TagBuilder tagDiv = new TagBuilder("div");
            // The div's id equals TableName, which is the '#TableName' selector that the generated
            // builder function is called with.
            tagDiv.MergeAttribute("id", this.TableName);
            tagDiv.MergeAttribute("class", "detail-table-widget");
            // The hidden input is rendered only when the full field id differs from
            // ModelPropertyName, for example when the helper adds an HTML field prefix.
            MvcHtmlString hiddenInput = this.HtmlHelper.GetFullHtmlFieldId(this.ModelPropertyName) != this.ModelPropertyName ? this.HtmlHelper.HiddenEmpty(this.HtmlHelper.GetFullHtmlFieldId(this.ModelPropertyName)) : new MvcHtmlString(string.Empty);

            // The output order is: the hidden input, the span, the grid div, and then the script.
            return (hiddenInput + tagSpan.ToString() + tagDiv.ToString() + GetScriptTagWithDeatilTable(script).HtmlDecode()).ToMvcHtmlString();
        }

        public string GridToHtml()
        {
            StringBuilder sb = PooledLargeStringBuilder.Get(1024);
            // This defines a function named after the table and then calls it on document ready.
            // For example, for "Lines_table" it emits "function Lines_table_builder(tabnam) {...}"
            // followed by "jQuery(function(){Lines_table_builder('#Lines_table')});".
            sb.Append("function ").Append(TableName).Append("_builder(tabnam) { ");

            sb.AppendLine("var detailTable = braderex.moduleData[\"braderex.detailTable\"].instance;");
            // Every Kendo DataSource on the page gets GetUnsavedData, which the submit handler in
            // GetDataBinder then calls.
            sb.AppendLine("kendo.data.DataSource.prototype.GetUnsavedData = detailTable.getUnsavedData;");

            sb.AppendLine("var modelData = ");
            // An empty or missing collection yields "[]", because GetDataAsJQueryObject returns an
            // empty string.
            sb.AppendFormat(Cult.Inv(), "[{0}];", this.GetDataAsJQueryObject());
            sb.Append(this.CreateGridJS());

            // Changed rows are collected when the form raises the event named by
            // BeforeSubmitFuncName, just before submission.
            sb.AppendLine("$(tabnam).parents(\"form\").on(\"" + this.BeforeSubmitFuncName + "\", function() { ");
            sb.AppendLine(this.GetDataBinder());
            sb.AppendLine(" });");

            // These calls run after the grid exists and after the submit handler has been
            // attached.
            sb.Append("detailTable.hideButtonsForReadOnlyMode('").Append(this.TableName).AppendLine("');");
            sb.AppendLine("detailTable.tuneDetailGrid(tabnam);");

            sb.AppendLine("};");

            // Call of function
            sb.Append("jQuery(function(){").Append(TableName).Append("_builder('#").Append(TableName).AppendLine("')});");


            return PooledLargeStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Gent text for data binder
        /// </summary>
        /// <returns>Data binder text</returns>
        private string GetDataBinder()
        {
            StringBuilder sb = PooledStringBuilder.Get(512);

            // The grid instance is looked up at submit time, so the handler finds nothing and logs
            // a message if the grid was never created.
            sb.AppendLine("var data = $(tabnam).data(\"kendoGrid\");");

            sb.AppendLine("if(!data && console != undefined){");
            sb.AppendLine("    console.log('Cannot find data for ' + tabnam);");
            sb.AppendLine("    return;");
            sb.AppendLine("}");

            // The default id value (0, or quoted Guid.Empty) is what the client-side
            // GetUnsavedData receives, matching the key type of the rows.
            sb.Append("var modifiedItems = data.dataSource.GetUnsavedData(").Append(DefaultIdFieldValue()).AppendLine(");");
            sb.AppendLine("if (console != undefined) ");
            sb.AppendLine(" console.log(\"Data to save: \", modifiedItems);");
            sb.Append("braderex.moduleData[\"braderex.detailTable\"].instance.setUpdatedModelData('").Append(this.ModelPropertyName).AppendLine("', modifiedItems);");
            // The storage input is found by id, so UpdatedDataStorage must be the id of an element
            // present on the page.
            sb.Append("var gv = $(\"#").Append(this.UpdatedDataStorage).AppendLine("\");");
            // Earlier pairs for this table are removed from the stored query string first. Each
            // match runs from the property name to the next "&" or the end. For example,
            // "Lines[0].Qty=1&Other=2" becomes "Other=2" for "Lines".
            sb.Append("var gvVal = gv.val().replace(/(").Append(this.ModelPropertyName).AppendLine(")(.*?)(&|$)/g, '');");
            sb.Append("var valuesToInsert = decodeURIComponent($.param($.postifyWithPrefix(modifiedItems, \"").Append(this.ModelPropertyName).AppendLine("\")));");
            // Joins with "&" when other data remains, and skips appending when the same text is
            // already present; otherwise the new pairs alone are stored.
            sb.AppendLine("var v = (gvVal.toString().length > 0) ? (gvVal.toString().indexOf(valuesToInsert) >= 0 ? gvVal : gvVal + \"&\" + valuesToInsert) : valuesToInsert;");
            sb.AppendLine("gv.val(v);");
            return PooledStringBuilder.GetStringAndRelease(sb);
        }


        /// <summary>
        /// Creates javascript sources which produce kendu grid
        /// </summary>
        private string CreateGridJS()
        {
            StringBuilder sb = PooledLargeStringBuilder.Get(1024);
            // The data source gets the rows, the id field name and the per-column schema from
            // GetTableFieldsForDS. The save and remove handlers are referenced by name, so
            // onChangeCellValue and onDeleteGridRow must be in scope when the script runs.
            sb.AppendLine("$(tabnam).kendoGrid(")
                .AppendLine("{")
                .Append("    dataSource: detailTable.getDataSource($(tabnam), modelData,'").Append(this.IdFieldName).AppendLine("', {").Append(this.GetTableFieldsForDS()).AppendLine("}),")
                .AppendLine("    pageable: { pageSizes: [5, 10, 15, 'all'] },")
                .AppendLine("    save: onChangeCellValue,")
                .AppendLine("    remove: onDeleteGridRow,")
                .AppendLine("    sortable: true,");

            // The Create toolbar button is emitted only when every CanAdd bit is set in the
            // rights.
            if ((this.CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanAdd) == TableCRUDRightsAttribute.CRUDRights.CanAdd)
            {
                sb.Append("    toolbar: [{name: \"create\", text: \"").Append(MiroLin.Web.SR.GridToolbarCreate).AppendLine("\"}],");
            }

            sb.AppendLine("    columns: [");
            sb.Append("        ").AppendLine(GetTableFieldsForGrid());

            // The delete column starts with a comma because it follows the generated column list.
            // It is emitted only with CanDelete rights.
            if ((this.CRUDRights & TableCRUDRightsAttribute.CRUDRights.CanDelete) == TableCRUDRightsAttribute.CRUDRights.CanDelete)
            {
                sb.AppendLine("        ,{");
                sb.Append("            command: {name:\"custom-destroy\", template: \"<span class='glyphicon glyphicon-remove k-custom-destroy' title='").Append(MiroLin.Web.SR.Delete).AppendLine("'></span>\"},");
                sb.AppendLine("            title: \" \",");
                sb.AppendLine("            width: \"35px\"");
                sb.AppendLine("        }");
            }

            sb.AppendLine("    ]");

            // Without edit rights the editable option is left out of the grid options.
            if (this.IsEditMode())
            {
                sb.AppendLine("    ,editable: braderex.moduleData[\"braderex.detailTable\"].instance.getEditableValues()");
            }

            sb.AppendLine("});");
            return PooledLargeStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Determines real type of property of type IList\ICollection that represents the detail table
        /// </summary>
        private Type GetTableItemType()
        {
            // For example, a model type of List<OrderLine> yields OrderLine; a type with no
            // IEnumerable<T> gives null.
            Type propType = ModelMetadata.ModelType.GetImplementedGenericInterface(typeof(IEnumerable<>));
            return propType?.IsGenericType == true ? propType.GetGenericArguments()[0] : null;

        }

        /// <summary>
        /// Generates full table name
        /// </summary>
        private string GenerateTableName() => HtmlHelper.GetFullHtmlFieldId(ModelPropertyName.Replace('.', '_') + "_table");

        private string GetIdFieldName() => this.TableItemType == null ? string.Empty : this.TableItemType.GetListIdPropertyName();

        /// <summary>
        /// The type is null when the row type is unknown, which makes DefaultIdFieldValue emit 0.
        /// </summary>
        private Type GetIdFieldType() => this.TableItemType?.GetListIdPropertyType();

        private void InitTableFields()
        {
            // The guard makes the method idempotent, because both GetTableFieldsForGrid and
            // GetTableFieldsForDS call it.
            if (this.Fields != null)
            {
                return;
            }

            // OfType<object> skips null items, so firstItem is the first non-null row or null.
            var firstItem = this.Model?.OfType<object>().FirstOrDefault();

            this.Fields = new List<DetailTableField>();

            // && binds tighter than ||, so the property counts as an extender property when either
            // both index checks match, or the container type is an entity extender.
            bool isExtenderProperty = ModelPropertyName.IndexOf(BasePropertyHelper.GetExtendersNameOfEntityWithExtenders() + "[", StringComparison.InvariantCulture) >= 0 &&
                                      ModelPropertyName.IndexOf("].Value.", StringComparison.InvariantCulture) > 0 || ModelMetadata.ContainerType.IsEntityExtender();

            IEnumerable<ModelMetadata> modelMetadata;
            if (firstItem == null)
            {
                // With no rows, a new row instance supplies the metadata, so the row type needs a
                // public parameterless constructor.
                object tableActualItem = Activator.CreateInstance(this.TableItemType);
                modelMetadata = isExtenderProperty ? GetExtenderFieldsMetadata(tableActualItem) : ModelMetadataProviders.Current.GetMetadataForProperties(tableActualItem, this.TableItemType);
            }
            else
            {
                // With rows present, the metadata of the element at index 0 is used, so the
                // columns reflect that item's runtime metadata.
                string propName = ModelPropertyName + "[0]";
                ModelMetadata itemMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(propName, false);
                modelMetadata = isExtenderProperty ? GetExtenderFieldsMetadata(itemMetadata.Model) : itemMetadata.Properties;
            }

            // The call runs with no prefix, so top-level names stay unprefixed.
            this.BindFields(modelMetadata.ToArray());
        }

        /// <summary>
        /// Only EntityModelMetadataProvider can build extender metadata; any other provider gets
        /// the ordinary per-property metadata.
        /// </summary>
        private IEnumerable<ModelMetadata> GetExtenderFieldsMetadata(object model)
            => ModelMetadataProviders.Current is EntityModelMetadataProvider entityModelMetadataProvider
                ? entityModelMetadataProvider.GetMetadataForProperties(model, this.TableItemType, this.ModelMetadata.PropertyName, isInExtender: true)
                : ModelMetadataProviders.Current.GetMetadataForProperties(model, this.TableItemType);

        private string GetTableFieldsForGrid()
        {
            // The same Fields list feeds both this method and the data-source schema, and both
            // sort by Order, so the columns and the schema stay aligned.
            this.InitTableFields();
            if (this.Fields == null || this.Fields.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = PooledStringBuilder.Get(512);

            foreach (DetailTableField field in this.Fields.OrderBy(f => f.Order))
            {
                DetailTableField.AddCommaTo(sb);
                sb.Append(field.ToStringForGrid());
            }

            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Gets set of js for detail table building
        /// </summary>
        private string GetTableFieldsForDS()
        {
            this.InitTableFields();
            if (this.Fields == null || this.Fields.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = PooledStringBuilder.Get(512);

            foreach (DetailTableField field in this.Fields.OrderBy(f => f.Order))
            {
                DetailTableField.AddCommaTo(sb);
                sb.Append(field.ToStringForDS(this.CRUDRights));
            }

            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Put data to $(selector)
        /// </summary>
        private string GetDataAsJQueryObject()
        {
            // A missing collection becomes an empty string, which GridToHtml wraps as "[]".
            if (this.Model == null)
            {
                return string.Empty;
            }

            // Only non-null rows are counted, and the loop below then reads indices 0 to count
            // minus 1 through metadata.
            int modelCnt = this.Model.OfType<object>().Where(modelItem => modelItem != null).ToList().Count;
            if (modelCnt == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = PooledStringBuilder.Get(512);
            for (int itemIndex = 0; itemIndex < modelCnt; ++itemIndex)
            {
                string propName = ModelPropertyName + "[" + itemIndex.ToStringInvariant() + "]";
                // Each row's values are read through ViewData metadata by indexed name, such as
                // "Lines[0]" and "Lines[1]".
                ModelMetadata itemMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(propName, false);
                if (itemMetadata == null)
                {
                    continue;
                }

                IEnumerable<ModelMetadata> props = itemMetadata.Properties;
                if (props == null)
                {
                    // A row without property metadata abandons the whole array, not just that row.
                    return string.Empty;
                }

                sb.Append('{');

                this.AddPropertiesData(props, sb);

                // This drops the trailing comma after the row's last value. For example, "{Id:
                // 1,Name: \"A\"," becomes "{Id: 1,Name: \"A\"".
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }

                sb.Append("},");
            }

            // This drops the comma after the last row, giving "{...},{...}" ready to be wrapped in
            // brackets.
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }

            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Add passed properties data to the detailTableData
        /// </summary>
        private void AddPropertiesData(IEnumerable<ModelMetadata> properties, StringBuilder sb, string prefix = null)
        {
            // Nested names use the same "__" joining as BindFields, so the data keys match the
            // column names.
            string pref = string.IsNullOrWhiteSpace(prefix) ? prefix : prefix + "__";

            foreach (ModelMetadata itemProp in properties)
            {
                string propPathName = pref + itemProp.PropertyName;
                // Owner links and skipped properties get no value, just as they get no column.
                if (IsOwnerProperty(itemProp) || SkipAttribute.IsToSkip(HtmlHelper, itemProp))
                {
                    continue;
                }

                // Nested complex values are flattened with "__" names, as in BindFields. Nested
                // tables and other sets (a row's multi-select set) are skipped because they are not
                // columns of this grid: a set's own properties (Count, Comparer) are no row values.
                if (ModelMetadataExtentions.IsCustomComplexType(itemProp, propPathName, out var customType) && itemProp.IsComplexType)
                {
                    if (CustomType.Table != customType && !typeof(IEnumerable).IsAssignableFrom(itemProp.ModelType))
                    {
                        this.AddPropertiesData(itemProp.Properties, sb, propPathName);
                    }
                }
                else if (!this.IsEditMode() && customType == CustomType.SingleSelectLookup)
                {
                    // In read-only mode a lookup writes its display text under the TableField
                    // name, matching the text column that ProcessField created.
                    this.AddSingleSelectLookupValue(sb, propPathName, itemProp);
                }
                else
                {
                    sb.Append(propPathName).Append(": ").Append(GetPropertyValueString(itemProp)).Append(',');
                }
            }
        }

        private void AddSingleSelectLookupValue(StringBuilder sb, string propName, ModelMetadata property)
        {
            // The name is matched by prefix against the TableFields, and the first TableField in
            // list order that starts with it is used.
            propName = propName.GetPropertyWoSuffixes();
            TableField tf = null;
            foreach (TableField f in this.TableFields)
            {
                if (f.Name.IndexOf(propName, StringComparison.InvariantCulture) == 0)
                {
                    tf = f;
                    break;
                }
            }

            if (tf == null)
            {
                return;
            }

            string tfName = tf.Name;
            // The TableField name is a "__" path. For example, "Customer__Name" becomes the parts
            // Customer and Name.
            string[] tfNameParts = tfName.Split(new[] { "__" }, StringSplitOptions.None);

            // The expression built here is x => x.Customer.Name on the row's container type; each
            // part must be a property or field, or Expression.PropertyOrField throws.
            var param = Expression.Parameter(property.ContainerType);
            Expression exp = param;
            foreach (string tfNamePart in tfNameParts)
            {
                exp = Expression.PropertyOrField(exp, tfNamePart);
            }
            // The compiled accessor is invoked on the row object that contains the lookup
            // property.
            object lookupValue = Expression.Lambda(exp, param).Compile().DynamicInvoke(property.Container);
            // A null lookup value is written as "", because JavaScriptStringEncode returns an
            // empty string for null.
            sb.Append(tfName).Append(": ").Append('"').Append(System.Web.HttpUtility.JavaScriptStringEncode(lookupValue?.ToString())).Append('"').Append(',');
        }

        private static string GetPropertyValueString(ModelMetadata property)
        {
            object propValue = property.Model;

            // Strings are JS-escaped and quoted; a null string becomes "".
            if (property.ModelType == typeof(string))
            {
                if (propValue == null)
                {
                    return "\"\"";
                }
                else
                {
                    string valueString = System.Web.HttpUtility.JavaScriptStringEncode(propValue.ToString());
                    return '"' + valueString + '"';
                }

            }
            else if (property.ModelType == typeof(DateTime) || property.ModelType == typeof(DateTime?))
            {
                // Dates are quoted and formatted with the user's date and number culture; a null
                // date gives "".
                var date = propValue as DateTime?;
                string s = date?.ToString(UserCultureLocalizationHelper.GetDateNumberCulture()) ?? string.Empty;
                return '"' + s + '"';
            }
            else if (property.ModelType == typeof(Guid))
            {
                string id = propValue?.ToString() ?? string.Empty;
                return '"' + id + '"';
            }
            else if (property.ModelType == typeof(long))
            {
                // A long of up to 15 characters falls through to the final return as a bare
                // number.
                if (propValue != null)
                {
                    string longValue = propValue.ToString();
                    // Longer values, for example 1234567890123456 (16 characters), are written as
                    // quoted strings; a minus sign counts toward the length.
                    if (longValue.Length > 15)
                    {
                        //// To avoid using of scientific notation
                        return '"' + longValue + '"';
                    }
                }
            }
            else if (property.ModelType == typeof(bool) || property.ModelType == typeof(bool?))
            {
                // A bool becomes the JS literal true or false, and a null bool? becomes "".
                if (propValue != null)
                {
                    bool boolVal = (bool)propValue;
                    return boolVal.ToString().ToLowerInvariant();
                }
                return "\"\"";
            }
            else if (property.ModelType == typeof(decimal))
            {
                // The empty culture name is the invariant culture, so 1.5 is written as "1.5"
                // regardless of the user's culture.
                decimal decVal = (decimal)propValue;
                return decVal.ToString(new System.Globalization.CultureInfo(""));
            }
            else if (property.ModelType.IsGenericType && propValue == null)
            {
                // A null value of a generic type, such as int?, is written as the text of
                // GetDefault for its first type argument.
                object defaultValue = property.ModelType.GetGenericArguments()[0].GetDefault();
                return defaultValue.ToString();
            }
            else if (propValue is IDictionary<string, string> paramValues)
            {
                // A parameter dictionary is written as the card's parameter values are (ParamDictionaryBuilder): [{"Key":..,"Value":..}].
                return MiroLin.BL.Serialization.JSON.SerializeObject(paramValues.ToList()).Replace("<", "\\u003c");
            }
            else if (property.ModelType.IsEnum)
            {
                // Enums are written as their quoted numeric value. For example, a member whose
                // underlying int is 2 gives "2".
                string propEnumValue = propValue?.ToString();
                Type valueUndlyingType = Enum.GetUnderlyingType(property.ModelType);

                if (property.ModelType != valueUndlyingType)
                {
                    propEnumValue = Convert.ChangeType(propValue, valueUndlyingType).ToString();
                }

                return '"' + propEnumValue + '"';
            }
            else
            {
                // Any other value uses its ToString unquoted, so it must already be valid JS; null
                // becomes "".
                return propValue?.ToString() ?? "\"\"";
            }

            return propValue?.ToString() ?? "\"\"";
        }

        /// <summary>
        /// Sets options for fields of type Combobox
        /// </summary>
        /// <param name="field"></param>
        /// <param name="detailTableField"></param>
        private static void SetFieldOptions(ModelMetadata field, DetailTableField detailTableField)
        {
            if (field == null || IsOwnerProperty(field))
            {
                return;
            }

            // The options are found under the field's TemplateHint key in its AdditionalValues;
            // without a hint or entry, the column gets no options.
            if (field.TemplateHint == null || !field.AdditionalValues.TryGetValue(field.TemplateHint, out var propHintVal))
            {
                return;
            }

            // Only Combobox columns take options, from either a select-list entity or a drop-down
            // attribute.
            if (detailTableField.Type == DetailFieldType.Combobox)
            {
                if (propHintVal is ISelectListEntity sle)
                {
                    detailTableField.Options = sle.SelectList;
                }
                else if (propHintVal is DropDownListEntityAttribute dda)
                {
                    // The attribute is switched to the enum's underlying type before listing,
                    // which matches the numeric enum values that GetPropertyValueString writes.
                    dda.SetToUseEnumUnderlayingType(true);
                    detailTableField.Options = dda.GetFilteredSelectList();
                }

                return;
            }
        }

        /// <summary>
        /// Determines whether the <paramref name="field"/> should be treeted as chid owner property
        /// </summary>
        private static bool IsOwnerProperty(ModelMetadata field)
        {
            // Owner properties exist only on child entities; for other containers every property
            // is kept.
            if (!ChildEntityHelper.IsChildEntity(field.ContainerType))
            {
                return false;
            }

            string name = field.PropertyName;
            if (ChildEntityHelper.IsChildOwnerPropertyName(name))
            {
                return true;
            }
            // For "Order_DDL_Id" the index is 5, so "Order_" (including the underscore) is checked
            // as the owner property name. A name that starts with the suffix is not checked.
            int idx = name.IndexOf("_DDL_Id", StringComparison.Ordinal);
            return idx > 0 && ChildEntityHelper.IsChildOwnerPropertyName(name.Substring(0, idx + 1));
        }

        private ClientValidationType GetValidationFromModelMetadata(ModelMetadata field)
        {
            ClientValidationType ret = ClientValidationType.None;

            // Without a form context, no client validation is emitted.
            if (HtmlHelper.ViewContext?.FormContext == null)
            {
                return ret;
            }

            // Passing true creates the field's validation metadata if it does not exist yet, so
            // the lookup does not return null.
            var propMetadata = HtmlHelper.ViewContext.FormContext.GetValidationMetadataForField(field.PropertyName, true);

            var clientRules = FastEnum.GetNames<ClientValidationType>();
            // Only rules whose ValidationType exactly equals (ordinal) a ClientValidationType name
            // are kept, and they are combined with bitwise OR.
            var cRules = propMetadata.ValidationRules.Select(rule => clientRules.FirstOrDefault(r => string.CompareOrdinal(rule.ValidationType, r) == 0)).Where(n => !string.IsNullOrWhiteSpace(n));
            foreach (var rule in cRules)
            {
                if (FastEnum.TryParse(rule, out ClientValidationType enumRul))
                {
                    ret |= enumRul;
                }
            }

            // Rules from the registered model validators are parsed with FastEnum.TryParse as
            // well, and any that parse are ORed in; duplicates do not matter with OR.
            foreach (var rule in ModelValidatorProviders.Providers.GetValidators(field, HtmlHelper.ViewContext)
                .SelectMany(v => v.GetClientValidationRules()).OfType<ModelClientValidationRule>())
            {
                if (!clientRules.All(r => string.CompareOrdinal(r, rule.ValidationType) == 0)
                    && FastEnum.TryParse(rule.ValidationType, out ClientValidationType enumRul))
                {
                    ret |= enumRul;
                }
            }

            return ret;
        }

        private void SetFieldValidationType(ModelMetadata sourceField, DetailTableField detailTableField)
        {
            // The column's Validation is always overwritten with the flags computed from metadata
            // and validators.
            detailTableField.Validation = this.GetValidationFromModelMetadata(sourceField);
        }

        #endregion
    }
}
