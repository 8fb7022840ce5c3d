/*
 * Renders a collection property of the view model as a sequence of fieldsets, one per element,
 * each bound by the indexed name "Property[i]" through PropertiesLayoutBuilder.
 * SetModelPropertyName must be called before ToHtml, because the metadata and model are resolved
 * lazily from that name and then cached. In edit mode each fieldset gets drag and delete controls.
 * An add button is also emitted, carrying a pre-rendered HTML template for a new element. To
 * render that template, a default-initialized item is temporarily appended to the bound collection
 * and then removed in a finally block. If the new item is a child entity, its saved root entity is
 * held read-only in the session while the template renders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.NHibSession;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
    public class ListViewBuilder {

        /// <summary>
        /// Cached after first use. Changing ModelPropertyName later does not refresh it or _model.
        /// </summary>
        private ModelMetadata _modelMetadata;
        private IEnumerable _model;

        public ListViewBuilder(
            HtmlHelper helper, ILayoutBuilder layoutBuilder,
            PropertiesLayoutBuilder propertiesLayout, bool isForEdit)
        {
            HtmlHelper = helper ?? throw new ArgumentNullException(nameof(helper));
            LayoutBuilder = layoutBuilder;
            PropertiesLayout = propertiesLayout ?? throw new ArgumentNullException(nameof(propertiesLayout));
            Editable = isForEdit;
        }

        protected HtmlHelper HtmlHelper { get; set; }
        protected string ModelPropertyName { get; set; }
        protected ILayoutBuilder LayoutBuilder { get; set; }
        protected PropertiesLayoutBuilder PropertiesLayout { get; set; }
        protected bool Editable { get; set; }
        private ModelMetadata ModelMetadata { get { return _modelMetadata ?? (_modelMetadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(ModelPropertyName, false)); } }
        private IEnumerable Model { get { return _model ?? (_model = ModelMetadata?.Model as IEnumerable); } }


        #region Methods

        /// <summary>
        /// For a model type implementing IEnumerable&lt;Order&gt;, this yields Order. It yields
        /// null when no generic IEnumerable&lt;&gt; is implemented.
        /// </summary>
        private Type GetTableItemType() {
            var tableItemType = ModelMetadata.ModelType.GetImplementedGenericInterface(typeof(IEnumerable<>));
            return tableItemType?.IsGenericType == true ? tableItemType.GetGenericArguments()[0] : null;
        }

        private string GetTemplateString(int i) {
            // For property "Lines" and i = 2, the fields are named "Lines[2]". The index is
            // formatted invariantly, so the culture cannot change the digits.
            var name = ModelPropertyName + "[" + i.ToStringInvariant() + "]";

            var fieldset = new TagBuilder("fieldset");
            if (ModelMetadata.AdditionalValues.TryGetValue("InsertAfter", out var insertAfter) &&
                insertAfter is InsertAfterListViewAttribute descr) {
                fieldset.MergeAttribute("data-insert-after", descr.InsertAfterClassName);
            }
            fieldset.AddCssClass("listViewFieldSet");
            // Edit mode wraps the editor in a "detail-card" element after the drag and delete
            // controls. Display mode renders only the read-only layout.
            fieldset.InnerHtml = Editable
                ? GetDragButtonHtmlString()
                  + GetDeleteButtonHtmlString()
                  + Html.AddToHtml(PropertiesLayout.GetEditorHtml(LayoutBuilder, null
                      , name
                      , CustomType.DetailComponent, false, false), new { @class = "detail-card" }
                      , AdditionType.AddToExisting)
                : PropertiesLayout.GetDisplayHtml(LayoutBuilder, null, name, CustomType.DetailComponent, false);
            return fieldset.ToString();
        }

        private string GetDragButtonHtmlString() {
            var spanDrag = new TagBuilder("span");
            spanDrag.AddCssClass("btn-drag-detail control-btn glyphicon glyphicon-option-vertical");
            return spanDrag.ToString();
        }

        private string GetDeleteButtonHtmlString() {
            var delete = new TagBuilder("a");
            delete.AddCssClass("btn-delete-detail control-btn pull-right glyphicon glyphicon-remove");
            delete.MergeAttribute("title", SR.DeleteItem);
            delete.MergeAttribute("collection-property-name", ModelPropertyName);
            // The client-side handler receives the localized dialog texts and the property name,
            // so it can confirm and then remove the matching fieldset.
            delete.MergeAttribute("onClick", "braderex.moduleData[\"braderex.listView\"].instance.deleteListViewItem(this, \"" + SR.Confirmation + "\", \"" + SR.DelDlgListViewItemContent + "\", \"" + ModelPropertyName + "\")");

            return delete.ToString();
        }

        private string GetAddButtonHtmlString(int index) {
            var NameForNewItem = GetTemplateForNewItem();
            // No add button is rendered when no template can be built, for example when the model
            // is null or the item type cannot be instantiated.
            if (string.IsNullOrWhiteSpace(NameForNewItem)) return null;

            var listViewTemplate = new TagBuilder("div");
            listViewTemplate.AddCssClass("listView-Add_Template");
            listViewTemplate.MergeAttribute("contenteditable", string.Empty);
            // For the browser name compared here, the template is HTML-encoded before it is stored
            // in the attribute. Other browsers get the raw markup, which MergeAttribute encodes as
            // attribute text.
            if (string.CompareOrdinal(HtmlHelper.ViewContext.HttpContext.Request.Browser.Browser,
                'I' + "nternet Explorer") == 0) {
                NameForNewItem = HttpUtility.HtmlEncode(NameForNewItem);
            }

            // Validation rules of the collection property itself are copied onto the template
            // holder. A matching validation message element is emitted only when there are rules.
            var validationAttributes = HtmlHelper.GetUnobtrusiveValidationAttributes(ModelPropertyName, ModelMetadata);
            string validationMessageTag = string.Empty;
            if (validationAttributes.Count > 0) {
                foreach (var validationAttribute in validationAttributes) {
                    listViewTemplate.MergeAttribute(validationAttribute.Key, Convert.ToString(validationAttribute.Value, CultureInfo.InvariantCulture));
                }
                validationMessageTag = HtmlHelper.ValidationMessage(ModelPropertyName, new { @class = "has-error help-block" }).ToHtmlString();
            }

            listViewTemplate.MergeAttribute("value", NameForNewItem);
            listViewTemplate.MergeAttribute("name", ModelPropertyName);

            var addInput = new TagBuilder("input");
            addInput.AddCssClass("btn btn-secondary btn-add-detail");

            var idDot = new TagBuilder("div").IdAttributeDotReplacement;
            // This is the length of the property name as it appears in generated ids, plus one
            // separator. With "_" as the dot replacement, "Order.Lines" becomes "Order_Lines_",
            // giving 12. The client script receives this together with the next index.
            var endIndexOf_ = (ModelPropertyName.Replace(".", idDot) + idDot).Length;

            var onClickAddButton = "braderex.moduleData['braderex.listView'].instance.addNewItem(this, 'listView-Add_Template', "
                + endIndexOf_.ToStringInvariant() + ", 'value', "
                + index.ToStringInvariant() + ", '" + ModelPropertyName + "')";
            addInput.MergeAttribute("collection-property-name", ModelPropertyName);
            addInput.MergeAttribute("type", "button");
            addInput.MergeAttribute("onclick", onClickAddButton);
            addInput.MergeAttribute("value", SR.Add);

            return listViewTemplate + validationMessageTag + Environment.NewLine + addInput;
        }

        /// <summary>
        /// Renders the markup for the element that would follow the existing ones. With 3 items the
        /// template is rendered as index 3, and the client side rewrites indices as items are
        /// added.
        /// </summary>
        private string GetTemplateForNewItem() {
            if (Model == null) return null;

            var model = Model;
            Type tableItemType = GetTableItemType();
            var root = GetRootEntity();

            int modelCnt;
            // ICollection gives the count directly; other sequences are enumerated once to count
            // them.
            if (model is ICollection col) {
                modelCnt = col.Count;
            }
            else {
                modelCnt = new List<object>(model.OfType<object>()).Count;
            }

            var newItem = GetNewItem(tableItemType);
            if (newItem == null)
                return null;

            var newModel = new List<object>(model.OfType<object>()) { newItem };

            // The bound collection is refilled with the old items plus the new one, so the layout
            // builder resolves "Property[count]" against a real object.
            CollectionHelpers.ReplaceCollection(tableItemType, model, newModel);

            ISessionHelper session = RepositoryHelper.GetSession();

            string htmlString;

            bool shouldReset = false;
            try {

                // while a new child item is rendered, the root entity is kept read-only
                if (newItem.GetType().IsChildEntity()) {

                    // shouldReset becomes true only if the root was actually switched to
                    // read-only, so the finally block undoes only what was done.
                    shouldReset = MakeEntityReadOnlyForSession(session, ref root);
                }

                htmlString = GetTemplateString(modelCnt);
            }
            finally {
                // Runs even on failure, so the temporary item never stays in the bound collection.
                // Removing the item here lets the original contents be restored.
                newModel.Remove(newItem);
                // The collection is refilled without the temporary item even if rendering throws.
                CollectionHelpers.ReplaceCollection(tableItemType, model, newModel);

                if (shouldReset) {
                    // Because root was passed by ref, this resets the same persisted instance that
                    // MakeEntityReadOnlyForSession marked, not the original view model.
                    session.SetReadOnly(root, false);
                }
            }

            return htmlString;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool MakeEntityReadOnlyForSession(ISessionHelper ses, ref object root) {

            object id = root.GetEntityId();
            // A null id, or one equal to its type's default value (0 for an int, Guid.Empty for a
            // Guid), marks an unsaved root, so nothing is made read-only.
            if (id == null || Activator.CreateInstance(id.GetType()).Equals(id)) {
                return false;
            }

            // A view-model root is swapped for its persisted entity loaded by id; if none is
            // found, nothing is changed.
            if (root.GetType().GetImplementedGenericInterface(typeof(ViewModels.IViewModel<>)) != null) {
                root = ses.TryGetPersistedEntityById(id);

                if (root == null) return false;
            }

            if (ses.Contains(root)) {
                ses.SetReadOnly(root, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires a public parameterless constructor on the item type. A null item type yields
        /// null.
        /// </summary>
        private object GetNewItem(Type itemType) {
            var newItem = itemType != null ? Activator.CreateInstance(itemType) : null;
            if (newItem == null) return null;


            // set default values if specified
            var modelMetadataProvider = ModelMetadataProviders.Current;
            // The entity-aware provider also receives the collection property name, so it can
            // resolve metadata in that context.
            var propMetadata = modelMetadataProvider is EntityModelMetadataProvider entityModelMetadataProvider
                                   ? entityModelMetadataProvider.GetMetadataForProperties(newItem, itemType,
                                       ModelPropertyName, false)
                                   : modelMetadataProvider.GetMetadataForProperties(newItem, itemType);

            foreach (var metadata in propMetadata) {
                if (metadata.AdditionalValues.TryGetValue("ListViewDefaultValue",
                        out object attributeObj)
                    && attributeObj is ListViewDefaultValueAttribute descr) {
                    // Only properties carrying a ListViewDefaultValue attribute are set; all other
                    // properties keep their constructor values.
                    TypeReflection.GetPropertyOrRaise(newItem.GetType(), metadata.PropertyName).SetValue(newItem, descr.DefaultValue);
                }
            }

            SetOwnerFor(newItem);

            return newItem;
        }

        private object GetRootEntity() {
            var entityMetadata = HtmlHelper.ViewData.ModelMetadata;
            // For models with extenders, the root is the model of the extender property named by
            // BasePropertyHelper rather than the view model itself.
            if (entityMetadata.ModelType.IsImplementInterface(typeof(IEntityWithExtenders))) {
                var extender = BasePropertyHelper.GetEntityNameOfEntityWithExtenders();
                return entityMetadata.GetPropertyMetadata(extender, false).Model;
            }

            return HtmlHelper.ViewData.Model;
        }

        private object GetOwner(Type itemType) {
            var ownerType = itemType.GetChildOwnerType();
            if (ownerType == null) {
                return null;
            }

            // Walks the dotted path from the view model. Segments with no matching property (such
            // as indexed ones like "Lines[0]") are skipped, and the walk stays on the current
            // object. The first value whose declared type is the owner type, or a subclass of it,
            // is returned. For "Order.Lines" with owner type Order, this returns the Order value.
            var propNames = ModelPropertyName.Split('.');

            var model = HtmlHelper.ViewData.Model;

            foreach (var pName in propNames) {
                var pInfo = model.GetType().GetProperty(pName);
                if (pInfo == null)
                    continue;
                model = pInfo.GetValue(model, null);

                if (pInfo.PropertyType == ownerType || pInfo.PropertyType.IsSubclassOf(ownerType)) {
                    return model;
                }
            }

            return null;
        }

        private void SetOwnerFor(object newItem) {
            if (!newItem.GetType().IsChildEntity())
                return;
            var owner = GetOwner(newItem.GetType());
            if (owner == null)
                return;
            // If the owner property name does not exist on the item, the owner is silently not
            // set.
            var property = newItem.GetType().GetProperty(ChildEntityHelper.GetChildOwnerPropertyName());
            property?.SetValue(newItem, owner, null);
        }

        #endregion

        #region Public

        public ListViewBuilder SetModelPropertyName(string propertyName) {
            ModelPropertyName = propertyName;
            return this;
        }

        public MvcHtmlString ToHtml() {
            // A null model renders nothing, not even the add button.
            if (Model == null) return new MvcHtmlString(string.Empty);
            int modelCount = Model.OfType<object>().Count();
            var sb = PooledLargeStringBuilder.Get(1024);
            for (int i = 0; i < modelCount; i++) {
                sb.Append(GetTemplateString(i));
            }

            var script = JavascriptHelper.Create(System.Web.WebPages.WebPageContext.Current);
            script.Std("listView");
            if (Editable) {
                // The add button goes after all items, and its index equals the current count.
                sb.Append(GetAddButtonHtmlString(modelCount));
            }
            return new MvcHtmlString(PooledLargeStringBuilder.GetStringAndRelease(sb));
        }
        #endregion
    }
}
