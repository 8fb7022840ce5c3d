namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TabbedPropertiesLayoutBuilders
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using Metadata;
    using ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using Interfaces;

    /// <summary>
    /// The base class for create tabbed layout (html) for viewmodel data (also can use for dialogtialog boxes).
    /// We declaring tabs for complex properties.
    /// </summary>
    /// <typeparam name="TBuilder">
    /// Helper class for building tabs html (for example, <see cref="MiroLin.Web.Extentions.JQueryUI.Tabs.TabsBuilder" />
    /// </typeparam>
    public class TabbedPropertiesLayoutBuilder<TBuilder> : PropertiesLayoutBuilder
    {
        /// <summary>
        /// Both delegates are null when the short constructor is used, and
        /// GetComplexPropertiesOwnerTag then fails once any tab exists.
        /// </summary>
        protected AddTabs<TBuilder> AddTabAction { get; set; }
        protected GetTabsHtml<TBuilder> GetTabsHtml { get; set; }

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="TabbedPropertiesLayoutBuilder" /> class.
        /// </summary>
        /// <param name="helper">The HTML helper.</param>
        /// <param name="isForEdit">Indicates whether this instance is for edit.</param>
        /// <param name="forPropertyName">Name of the property.</param>
        public TabbedPropertiesLayoutBuilder(
            HtmlHelper helper, bool isForEdit = false, string forPropertyName = null)
            : base(helper, isForEdit, forPropertyName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabbedPropertiesLayoutBuilder" /> class.
        /// </summary>
        /// <param name="helper">The HTML helper.</param>
        /// <param name="addTabAction">The method for adding tabs to TBuilder.</param>
        /// <param name="getTabsHtml">The method for extracting TBuilder Html.</param>
        /// <param name="isForEdit">Indicates whether this instance is for edit.</param>
        /// <param name="forPropertyName">Name of the property.</param>
        public TabbedPropertiesLayoutBuilder(HtmlHelper helper, AddTabs<TBuilder> addTabAction,
            GetTabsHtml<TBuilder> getTabsHtml, bool isForEdit = false, string forPropertyName = null)
            : base(helper, isForEdit, forPropertyName)
        {
            AddTabAction = addTabAction ?? throw new ArgumentNullException(nameof(addTabAction));
            GetTabsHtml = getTabsHtml ?? throw new ArgumentNullException(nameof(getTabsHtml));
        }

        #endregion

        #region Tabs

        /// <summary>
        /// Gets the tabs.
        /// </summary>
        private IList<TabInfo> Tabs => _mTabs ?? (_mTabs = new List<TabInfo>());

        internal void AddTabbs(TBuilder builder)
        {
            foreach(var item in Tabs)
            {
                AddTabAction.Invoke(builder, item.Name, item.Content, item.Selected, item.IsHidden, item.IsExtender, item.Class);
            }
        }

        private bool IsProcessing { get; set; }

        #endregion
        #region Implementation of abstract methods

        /// <summary>
        /// Gets the complex property owner tag.
        /// </summary>
        /// <param name="layoutBuilder">The layout builder</param>
        /// <param name="propertyMd">The property metadata.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="customType">Type of the custom.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        /// <returns>Complex property (container) tag.</returns>
        public override TagBuilder GetComplexPropertyOwnerTag(ILayoutBuilder layoutBuilder,
            ModelMetadata propertyMd, string propertyName, CustomType customType, bool isDefault = false)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }
            string content;
            try
            {
                // The flag stops nested complex properties rendered by the base call from emitting
                // the tab container early; finally resets it even when rendering throws.
                IsProcessing = true;
                // A line break is put ahead of the rendered content so it does not start flush
                // against the tab strip.
                content = new TagBuilder("br").ToString(TagRenderMode.SelfClosing) + base.GetComplexPropertyOwnerTag(layoutBuilder, propertyMd, propertyName, customType, isDefault);
            }
            finally
            {
                IsProcessing = false;
            }

            // The content is captured once now, and the tab lambda ignores its argument.
            Tabs.Add(new TabInfo
            {
                Name = !string.IsNullOrWhiteSpace(propertyMd.DisplayName) ? propertyMd.DisplayName : propertyName,
                Content = o => content
            });
            // Returns null because the property is shown inside a tab instead of at its own place
            // in the layout.
            return null;
        }

        /// <summary>
        /// Gets the complex properties owner tag.
        /// </summary>
        public override TagBuilder GetComplexPropertiesOwnerTag()
        {
            // No tab container is emitted while a nested property is being rendered or when no
            // tabs were collected.
            if (Tabs.Count == 0 || IsProcessing)
            {
                return null;
            }
            var container = new TagBuilder("div");
            container.InnerHtml += GetTabsHtml(HtmlHelper, AddTabbs);
            // Clearing the list lets the same builder start a fresh set of tabs for the next
            // group.
            _mTabs = null;
            return container;
        }

        #region Overrides of PropertiesLayoutBuilder

        /// <summary>
        /// Clones the layout builder.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="isForEdit">Indicates whether is edit.</param>
        /// <param name="forProperty">For property.</param>
        /// <returns>
        /// The cloned layout builder
        /// </returns>
        public override IPropertiesLayoutBuilder Clone(Type type, bool isForEdit = false, string forProperty = null)
        {
            var builder = base.Clone(type, isForEdit, forProperty) as TabbedPropertiesLayoutBuilder<TBuilder>;
            if (builder == null)
            {
                return null;
            }
            // The delegates are copied because the base clone does not know about them, and a
            // clone without them could not render tabs.
            builder.AddTabAction = AddTabAction;
            builder.GetTabsHtml = GetTabsHtml;
            return builder;
        }

        #endregion

        #endregion

        private IList<TabInfo> _mTabs;
    }

    public class TabInfo
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public Func<dynamic, object> Content { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TabInfo"/> is selected.
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        public bool IsHidden { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is extender.
        /// </summary>
        public bool IsExtender { get; set; }
        /// <summary>
        /// Gets or sets the class.
        /// </summary>
        public string Class { get; set; }
    }
}
