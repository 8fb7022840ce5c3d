/*
 * Configures how the ticket template view model is shown and edited: which properties appear, in
 * what order, in which group, grid column and tab, and with which editor. InitializeCustomDisplay
 * runs the base setup and then calls InitGeneral and InitTicketContent. These two methods share
 * one running order counter, passed by ref, so the tab section's numbering continues from where
 * the general section stopped. Skip runs last and leaves bookkeeping properties either out of the
 * form or as hidden inputs. Each Init method builds its own property group and uses a local helper
 * to give every property its order, group and column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using TechSR = MiroLin.Tech.BL.SR;

namespace BRADEREX.Administration.Web.Models.Tickets
{
    public class TicketTemplateViewModelConfigurator : PredefinedContainerViewModelConfigurator<TicketTemplateVM, long>
    {
        #region Methods

        /// <summary>
        /// The caption is derived from the template's Code rather than its numeric key.
        /// </summary>
        public override string GetCaptionId(object entity) =>
            GetCaptionIdFromEntity(x => x.Entity.Code, entity);

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The counter starts at 0. InitGeneral orders eight properties (0 to 7) and hands back
            // 8, so InitTicketContent's first property gets order 8.
            var settingIndex = 0;

            InitGeneral(ref settingIndex);
            InitTicketContent(ref settingIndex);
            Skip();
        }

        private void InitGeneral(ref int settingIndex)
        {
            // The three column settings are picked by the index passed to AddProperty (0, 1 or 2).
            // Their first width arguments are 4, 2 and 12, their second are all 6, and the rest
            // are 12.
            var generalGroup = new PropertyGroup(() => SR.General, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new[]
                {
                    new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                    new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                    new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))}));
            // A ref parameter cannot be captured by a local function, so the counter is copied
            // into a local here and written back at the end.
            var order = settingIndex;

            // The counter is post-incremented, so display order follows call order. Moving or
            // adding a call below shifts the order of every later property, including those in the
            // tab section.
            PropertyMetadataDescriptor AddProperty<TPropType>(Expression<Func<EntityWithExtenders<TicketTemplateVM, long>, TPropType>> prop, int columnSettingIndex) =>
                Define(prop).SetPropertyOrder(order++).SetGroup(generalGroup).SetResponsiveColumnSettingOrder(columnSettingIndex);

            AddProperty(e => e.Entity.Code, 0);
            // Unlike the child drop-down trees further down, ClassId gets an explicit tree source.
            // It is also marked as a required label, because the condition lookup below filters on
            // it.
            AddProperty(e => e.Entity.ClassId, 0).SetDropDownTree(() => DropDownTreeHelper.GetTypesTree()).SetAdditionalHtmlAttributes(new { style = "width:100%;", @class = "form-control" })
                .SetLabelRequired();

            // The conditions offered are narrowed to those whose ClassId equals the template's
            // ClassId, so the choices change with the selected class.
            var conditionDescriptor = AddProperty(e => e.Entity.Condition, 0).SetSingleSelectLookup(typeof(EntityCondition), true);
            var conditionFilter = new EntityFilterParametersBuilder<EntityCondition, int>();
            conditionDescriptor
                .SetLookupPropertyFilters((EntityFilterParameters)conditionFilter)
                .SetPropertyFilteredBy(PropertyPathInfo.New<TicketTemplate>(x => x.ClassId), PropertyPathInfo.New<EntityCondition>(x => x.ClassId), null, "Equal")
                .SetAdditionalHtmlAttributes(new { @class = "conditionSSL" });

            // Description goes in the first column after the condition. Mode and the two flags go
            // in the second column, and Notes goes in the full-width third column.
            AddProperty(e => e.Entity.Description, 0);
            AddProperty(e => e.Entity.Mode, 1);
            AddProperty(e => e.Entity.IsSubTicket, 1);
            AddProperty(e => e.Entity.IsDefault, 1);
            AddProperty(e => e.Entity.Notes, 2).SetKendoEditor()
                .SetAdditionalHtmlAttributes(new { xEdit = 1, style = "width:100%;", @class = "form-control" });

            // HasWarnings and XEyeState go through Define directly, not AddProperty, so they take
            // no order number and no group.
            Define(x => x.Entity.HasWarnings).SetToSkip();

            // A hidden input keeps XEyeState in the posted form without showing it.
            Define(x => x.Entity.XEyeState).SetHiddenInput();

            settingIndex = order;
        }

        private void InitTicketContent(ref int settingIndex)
        {
            // There is one full-width column, so every tab property uses column setting 0.
            var mainGroup = new PropertyGroup(() => TechSR.TicketTemplate, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null,
                new[] {new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))}), string.Empty, false, panelCustomClass: "templates");
            // All seven pages below attach to this single page group, which makes them one set of
            // tabs inside mainGroup.
            var pageGr = new PageGroup(1);

            var headerGroup = new Page(() => TechSR.HeaderContent, @class: "TemplateTab HeaderTab");
            var footerGroup = new Page(() => TechSR.FooterContent, @class: "TemplateTab FooterTab");
            var generalInfoGroup = new Page(() => TechSR.GeneralInfo, @class: "TemplateTab GeneralInfoTab");
            var groupingGroup = new Page(() => TechSR.Groupings, @class: "TemplateTab GroupingTab");
            var attachmentGroup = new Page(() => TechSR.Attachments, 
                @class: "TemplateTab AttachmentTab");
            var pageHeaderGroup = new Page(() => TechSR.PageHeaderContent, 
                @class: "TemplateTab PageHeaderTab");
            var pageFooterGroup = new Page(() => TechSR.PageFooterContent, 
                @class: "TemplateTab PageFooterTab");
            var order = settingIndex;

            PropertyMetadataDescriptor AddToPage(PropertyMetadataDescriptor desc, Page page) =>
                desc.SetPropertyOrder(order++).SetGroup(mainGroup).SetPageToGroup(pageGr, page).SetResponsiveColumnSettingOrder(0);

            // Each editor gets the class "kendoEditorTicket " plus the extra classes and an inline
            // height. For example, heightInPX 100 produces "height: 100px;". When clazz is null,
            // only the base class and a trailing space remain.
            PropertyMetadataDescriptor AddEditor(PropertyMetadataDescriptor desc, Page page, string clazz = null, int heightInPX = 450) =>
                AddToPage(desc, page).SetDataType(DataType.MultilineText)
                    .SetAdditionalHtmlAttributes(new { @class = "kendoEditorTicket " + clazz, style = "height: " + heightInPX.ToStringInvariant() + "px;" });

            // Properties are numbered in call order, not tab order. For example, page footer
            // content is defined before page header content further down.
            AddEditor(Define(e => e.Entity.HeaderContent), headerGroup);
            AddEditor(Define(e => e.Entity.GeneralInfoContent), generalInfoGroup);

            // The "insertAfterThis" name matches the marker class on the hidden Dummy child item
            // below. Renaming either one breaks the link between them.
            AddToPage(Define(e => e.Entity.Groupings), groupingGroup).SetCustomType(CustomType.ListView).InsertAfter("insertAfterThis");
            // GroupedBy gets a drop-down tree with no explicit source, unlike ClassId in the
            // general section.
            AddToPage(DefineChildItem(e => e.Entity.Groupings, t => t.GroupedBy), groupingGroup).SetDropDownTree()
                .SetAdditionalHtmlAttributes(new { @class = "GroupedBy", style = "width: 100%" });
            // Grouping header, content and footer editors are shrunk to 100px. Their extra classes
            // select the toolbar-hiding and expand-on-focus variants.
            AddEditor(DefineChildItem(e => e.Entity.Groupings, t => t.Header), groupingGroup, "Grouping kendoEditorHideToolbar kendoEditorExpandOnFocus GroupingHeader", 100);
            AddEditor(DefineChildItem(e => e.Entity.Groupings, t => t.Content), groupingGroup, "Grouping kendoEditorHideToolbar kendoEditorExpandOnFocus GroupingContent", 100);
            AddToPage(DefineChildItem(e => e.Entity.Groupings, t => t.Dummy), groupingGroup).SetLabelSupress()
                .SetAdditionalHtmlAttributes(new { @class = "insertAfterThis hidden" });
            AddEditor(DefineChildItem(e => e.Entity.Groupings, t => t.Footer), groupingGroup, "Grouping kendoEditorHideToolbar kendoEditorExpandOnFocus GroupingFooter", 100);
            // Id and Ver of each grouping row are posted back as hidden inputs, so existing rows
            // keep their identity and version.
            AddToPage(DefineChildItem(e => e.Entity.Groupings, t => t.Id), groupingGroup).SetHiddenInput();
            AddToPage(DefineChildItem(e => e.Entity.Groupings, t => t.Ver), groupingGroup).SetHiddenInput();
            // Owner and Order of grouping rows are skipped entirely and never reach the form.
            DefineChildItem(e => e.Entity.Groupings, r => r.Owner).SetToSkip();
            DefineChildItem(e => e.Entity.Groupings, r => r.Order).SetToSkip();

            // Attachments use the same list-view pattern as groupings, but with no insertion
            // marker and only a header editor.
            AddToPage(Define(e => e.Entity.Attachments), attachmentGroup).SetCustomType(CustomType.ListView);
            AddToPage(DefineChildItem(e => e.Entity.Attachments, t => t.AttachmentFor), attachmentGroup).SetDropDownTree()
                .SetAdditionalHtmlAttributes(new { @class = "AttachmentFor", style = "width: 100%" });
            AddEditor(DefineChildItem(e => e.Entity.Attachments, t => t.Header), attachmentGroup, "Attachments AttachmentsHeader", 100);
            AddToPage(DefineChildItem(e => e.Entity.Attachments, t => t.Id), attachmentGroup).SetHiddenInput();
            AddToPage(DefineChildItem(e => e.Entity.Attachments, t => t.Ver), attachmentGroup).SetHiddenInput();
            DefineChildItem(e => e.Entity.Attachments, r => r.Owner).SetToSkip();

            AddEditor(Define(e => e.Entity.FooterContent), footerGroup);

            // The start-page properties use the plain page helper, so they get the default editor
            // for their type rather than a rich text editor.
            AddToPage(Define(e => e.Entity.PageHeaderStartPage), pageHeaderGroup);
            AddToPage(Define(e => e.Entity.PageFooterStartPage), pageFooterGroup);
            AddEditor(Define(e => e.Entity.PageFooterContent), pageFooterGroup);
            AddEditor(Define(e => e.Entity.PageHeaderContent), pageHeaderGroup);

            // Writing the counter back keeps the ref contract, even though nothing ordered follows
            // in InitializeCustomDisplay.
            settingIndex = order;
        }

        /// <summary>
        /// Owner, Default, WithExtenders and UseVMValidationOnModelBind are skipped outright. Only
        /// IsPredefined stays in the form, as a hidden input.
        /// </summary>
        private void Skip()
        {
            Define(e => e.Entity.Owner).SetToSkip();
            Define(e => e.Entity.Default).SetToSkip();
            Define(e => e.Entity.WithExtenders).SetToSkip();
            Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();

            Define(e => e.Entity.IsPredefined).SetHiddenInput();
        }

        #endregion
    }
}
