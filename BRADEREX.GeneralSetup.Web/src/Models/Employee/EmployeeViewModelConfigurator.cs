/*
 * Builds the display metadata for the employee card: the caption source, the actions on the card's
 * toolbar, and the layout of the employee's properties across four tabs. InitializeCustomDisplay
 * runs the base setup and then ConfigureProperties. ConfigureProperties puts each property into a
 * property group (a panel with its own layout) and onto a page of one page group, and a shared
 * counter sets the display order of most of them. Nested contact collections become editable
 * tables. The manager and subordinate relations become tables whose row fields share one set of
 * responsive column widths.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Tech.BL.Users;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.Web.Models.Employee
{
    /// <summary>
    /// Содержит метаописание для <see cref="EmployeeVM"/>.
    /// </summary>
	public class EmployeeViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<EmployeeVM, int>
	{
        #region Base methods realization

        /// <inheritdoc />
        public override string GetCaptionId(object entity)
        {
            // The card caption comes from the entity's Code property; GetCaptionIdFromEntity
            // receives that selector together with the entity object passed in.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        #endregion

        #region Protected methods

        /// <inheritdoc />
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = default)
        {
            // The null check comes before the base call, so a null model fails here with an
            // ArgumentNullException naming model.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // Base actions are added first and customAvailability is passed through unchanged; the
            // top placement and the delete action are applied after them.
            base.InitializeActions(model, customAvailability);

            model.SetPanelPlacement(ActionPanelPlacement.Top);

            // A read-only card keeps the base actions and the top placement but gets no delete
            // action.
            if (IsReadOnly)
                return;

            // Appends a card action that calls DeleteSingle on the controller identified by the
            // inherited ActionsControllerTypeName, namespace and name, with availability mode 0.
            model.AddCardAction<IBaseEditController<Guid>>(c => c.DeleteSingle(default), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(0);
        }

        /// <inheritdoc />
        protected override void InitializeCustomDisplay()
        {
            // Base display setup runs first, so the property definitions in ConfigureProperties
            // are applied after it.
            base.InitializeCustomDisplay();

            ConfigureProperties();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Lays out the employee card. Each property that calls SetPropertyOrder takes currentIndex
        /// and advances it. The table columns of the contact collections draw from the same
        /// counter, so they continue the numbering of the scalar fields.
        /// </summary>
        private void ConfigureProperties()
        {
            #region Fields

            var currentIndex = 0;

            // majorProperties holds the four tabs built below. Each Page gets its position, 0 to
            // 3, and generalInfo is the only page built with the extra true argument.
            var majorProperties = new PageGroup(0, true);

            var generalInfo = new Page(() => SR.GeneralInfo, 0, true);

            var personTab = new Page(() => SR.Person, 1);

            var contactInfoTab = new Page(() => SR.ContactInfo, 2);

            var relationsTab = new Page(() => SR.EmployeeRelations, 3);
            #endregion

            // The main panel uses a table layout with the arguments 2 and 2 and an empty panel
            // class. The four fields below alternate responsive column order 0, 1, 0, 1, so Code
            // and AccOwner get order 0 and UserLogin and Position order 1.
            var mainGroup = new PropertyGroup(null, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 2, 2), panelCustomClass: string.Empty);

            Define(x => x.Entity.Code)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(mainGroup)
                .SetResponsiveColumnSettingOrder(0)
                .SetPageToGroup(majorProperties, generalInfo);

            // This lookup and the AccOwner lookup below both display the linked record by its
            // Description and Code, taken from User here and from Company there.
            Define(x => x.Entity.UserLogin)
                .SetLookupDisplayProperty<MiroLin.Tech.BL.Users.User>(x => x.Description, x => x.Code)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(mainGroup)
                .SetResponsiveColumnSettingOrder(1)
                .SetPageToGroup(majorProperties, generalInfo);

            Define(x => x.Entity.AccOwner)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(x => x.Description, x => x.Code)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(mainGroup)
                .SetResponsiveColumnSettingOrder(0)
                .SetPageToGroup(majorProperties, generalInfo);

            Define(x => x.Entity.Position)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(mainGroup)
                .SetResponsiveColumnSettingOrder(1)
                .SetPageToGroup(majorProperties, generalInfo);

            // The start date goes to the inherited AdditionalInfoPage without an order of its own,
            // so it does not advance currentIndex.
            Define(x => x.Entity.StrtWorkRelDate)
                .SetPageToGroup(majorProperties, AdditionalInfoPage);

            // Creation and modification times sit on the same page and are always disabled. Each
            // passes true to SetHiddenInput whenever the card is not for insert; only an insert
            // card passes false.
            Define(x => x.Entity.CreationDateTime)
                .SetPageToGroup(majorProperties, AdditionalInfoPage)
                .SetPropertyOrder(currentIndex++)
                .SetHiddenInput(!IsForInsert)
                .SetDisabled(true);

            Define(x => x.Entity.ModificationDateTime)
                .SetPageToGroup(majorProperties, AdditionalInfoPage)
                .SetPropertyOrder(currentIndex++)
                .SetHiddenInput(!IsForInsert)
                .SetDisabled(true);

            // Contact itself is placed on both personTab and contactInfoTab, while its Person
            // parts go only to personTab.
            var contactGroup = new PropertyGroup(() => SR.ContactName);

            Define(x => x.Entity.Contact)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPagesToGroup(majorProperties, new[] { personTab, contactInfoTab });

            Define(x => x.Entity.Contact.Person)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.Person.Title)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.Person.First)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.Person.Middle)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.Person.Last)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.Person.Suffix)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactGroup)
                .SetPageToGroup(majorProperties, personTab);

            // A second contact panel, built with the extra true argument, holds department, job
            // title and notes; these also go to personTab.
            var contactDataGroup = new PropertyGroup(() => SR.ContactData, true);

            Define(x => x.Entity.Contact.Department)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactDataGroup)
                .SetPageToGroup(majorProperties, personTab);

            Define(x => x.Entity.Contact.JobTitle)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactDataGroup)
                .SetPageToGroup(majorProperties, personTab);

            // Notes is switched to the Kendo editor.
            Define(x => x.Entity.Contact.Notes)
                .SetPropertyOrder(currentIndex++)
                .SetGroup(contactDataGroup)
                .SetKendoEditor()
                .SetPageToGroup(majorProperties, personTab);

            // In the interpolated HtmlString the doubled braces produce a literal {0}. If
            // SR.Phones is "Phones", the string becomes <h4 id={0}> Phones </h4>, leaving {0} in
            // the position of the id value. SR.Phones is read once, when the group is built.
            var phonesGroup = new PropertyGroup(() => SR.Phones)
            {
                HtmlString = $"<h4 id={{0}}> {SR.Phones} </h4>"
            };

            // The phones collection is configured across several Define calls. This one sets its
            // order (16), label and panel, the next sets its table rights (add, delete and edit),
            // and a later one sets its tab.
            Define(x => x.Entity.Contact.Phones)
                .SetPropertyOrder(currentIndex++)
                .SetDisplayName(SR.Phones)
                .SetGroup(phonesGroup)
                .SetDisplayName(SR.Phones);

            Define(x => x.Entity.Contact.Phones)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete | TableCRUDRightsAttribute.CRUDRights.CanEdit);

            // Counting from Code at 0, the columns here receive 17 for Main, 18 for Type and 19
            // for Phone. Their widths are 15, 45 and 7 em, all centred.
            DefineTableField(x => x.Entity.Contact.Phones, t => t.Main)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Main, currentIndex++, width:15, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(phonesGroup);

            DefineTableField(x => x.Entity.Contact.Phones, t => t.Type)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Type, currentIndex++, width:45, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(phonesGroup);

            DefineTableField(x => x.Entity.Contact.Phones, t => t.Phone)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Phone, currentIndex++, width:7, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(phonesGroup);

            // The phones table is placed on contactInfoTab, not on personTab with the other
            // contact data.
            Define(x => x.Entity.Contact.Phones)
				.SetPageToGroup(majorProperties, contactInfoTab);

            var netAddressesGroup = new PropertyGroup(() => SR.NetAddresses)
            {
                HtmlString = $"<h4 id={{0}}> {SR.NetAddresses} </h4>"
            };

            // The net address collection takes order 20 and its label. Its four columns take
            // orders 21 to 24, have widths of 7, 15, 35 and 38 em, and go into netAddressesGroup.
            Define(x => x.Entity.Contact.NetAddresses)
                .SetPropertyOrder(currentIndex++)
                .SetDisplayName(SR.NetAddresses);

            Define(x => x.Entity.Contact.NetAddresses)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete | TableCRUDRightsAttribute.CRUDRights.CanEdit);

            DefineTableField(x => x.Entity.Contact.NetAddresses, t => t.Main)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Main, currentIndex++, width:7, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(netAddressesGroup);

            DefineTableField(x => x.Entity.Contact.NetAddresses, t => t.Type)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Type, currentIndex++, width:15, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(netAddressesGroup);

            DefineTableField(x => x.Entity.Contact.NetAddresses, t => t.Address)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Address, currentIndex++, width:35, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(netAddressesGroup);

            DefineTableField(x => x.Entity.Contact.NetAddresses, t => t.Comment)
                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Comment, currentIndex++, width:38, widthType: WidthType.em, align: HorizontalAlignment.Center)
                .SetGroup(netAddressesGroup);

            Define(x => x.Entity.Contact.NetAddresses)
                .SetPageToGroup(majorProperties, contactInfoTab);

            // Attachments receive currentIndex as it now stands, 25, without advancing it, and sit
            // on the general info tab.
            this.ConfigureAttachment(x => x.Entity.Files, currentIndex)
                .SetPageToGroup(majorProperties, generalInfo);

            // These width sets are shared by the row fields of both relation tables. Their first
            // widths add up to 4 + 4 + 2 + 2 = 12, one full Bootstrap grid row. Each second value
            // is 5, so only two such fields fit per row at that size and the rest wrap.
            var firstColumnsSettings = new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12));
            var fiveColumnSettings = new[] { firstColumnsSettings, firstColumnsSettings,
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))
            };

            // Each relation gets an outer panel holding the collection and a child panel whose
            // grid layout, built from the width sets above, arranges the row fields.
            var relationGroup = new PropertyGroup(() => SR.Managers, layoutBuilder: new FullResponsiveGridLayoutBuilder(), panelCustomClass: string.Empty);
            var managersChildGroup = new PropertyGroup(null, layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, fiveColumnSettings), panelCustomClass: string.Empty);

            // column gives each row field its responsive order: Manager 0, RelationType 1, the two
            // delegation flags 2 and 3, and Id 4, because the last call passes column without
            // incrementing it.
            var column = 0;
            // EmployeeRelations is put in the managers panel on the relations tab. Managers, in
            // the same panel, is shown as a table with its label suppressed.
            DefineRelationTable(x => x.Entity.EmployeeRelations, relationGroup, majorProperties, relationsTab);
            DefineRelationTable(x => x.Entity.Managers, relationGroup, majorProperties, relationsTab)
                .SetLabelSupress()
                .SetCustomType(CustomType.Table);

            // Manager and RelationType are edited through single-select lookups over employees and
            // employee relation types, each passed true.
            DefineManagerField(x => x.Manager, majorProperties, relationsTab, column++)
                .SetSingleSelectLookup(typeof(BRADEREX.GeneralSetup.BL.Employee), true);

            DefineManagerField(x => x.RelationType, majorProperties, relationsTab, column++)
                .SetSingleSelectLookup(typeof(BL.EmployeeRelationType), true);

            // The table draws the columns its table fields name: the manager and the type by their codes.
            DefineTableField(x => x.Entity.Managers, t => t.Manager.Code).SetTableField(SR.Managers, 0);
            DefineTableField(x => x.Entity.Managers, t => t.RelationType.Code).SetTableField(SR.RelationType, 1);

            // In the managers table, SR.CanDelegateTo labels CanBeDelegatedBySubordinate and
            // SR.CanBeDelegatedBy labels CanDelegateToSubordinate, the reverse of the pairing in
            // the subordinates table.
            DefineManagerField(x => x.CanBeDelegatedBySubordinate, majorProperties, relationsTab, column++)
                .SetDisplayName(SR.CanDelegateTo);

            DefineManagerField(x => x.CanDelegateToSubordinate, majorProperties, relationsTab, column++)
                .SetDisplayName(SR.CanBeDelegatedBy);

            DefineManagerField(x => x.Id, majorProperties, relationsTab, column)
                .SetHiddenInput(false);

            var subordinatesGroup = new PropertyGroup(() => SR.Subordinates, layoutBuilder: new FullResponsiveGridLayoutBuilder(), panelCustomClass: string.Empty);
            var subordinatesChildGroup = new PropertyGroup(null, layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, fiveColumnSettings), panelCustomClass: string.Empty);

            // The subordinates side repeats the managers layout with its own panels. Its column
            // counter is reset to 0, so its fields get the same orders, 0 to 4.
            column = 0;
            DefineRelationTable(x => x.Entity.Subordinates, subordinatesGroup, majorProperties, relationsTab)
                .SetLabelSupress()
                .SetCustomType(CustomType.Table);

            DefineSubordinateField(x => x.Subordinate, majorProperties, relationsTab, column++)
                .SetSingleSelectLookup(typeof(BRADEREX.GeneralSetup.BL.Employee), true);

            DefineSubordinateField(x => x.RelationType, majorProperties, relationsTab, column++)
                .SetSingleSelectLookup(typeof(BL.EmployeeRelationType), true);

            // The subordinates table shows the subordinate's code and the relation type's code as
            // columns 0 and 1, matching the managers table.
            DefineTableField(x => x.Entity.Subordinates, t => t.Subordinate.Code).SetTableField(SR.Subordinates, 0);
            DefineTableField(x => x.Entity.Subordinates, t => t.RelationType.Code).SetTableField(SR.RelationType, 1);

            DefineSubordinateField(x => x.CanDelegateToSubordinate, majorProperties, relationsTab, column++)
                .SetDisplayName(SR.CanDelegateTo);

            DefineSubordinateField(x => x.CanBeDelegatedBySubordinate, majorProperties, relationsTab, column++)
                .SetDisplayName(SR.CanBeDelegatedBy);

            DefineSubordinateField(x => x.Id, majorProperties, relationsTab, column)
                .SetHiddenInput(false);

            // Thumb gets no group, page or order here; it is only disabled.
            Define(x => x.Entity.Thumb)
                .SetDisabled(true);

            // These local functions are declared after their first use, which C# allows. The two
            // row-field helpers capture managersChildGroup and subordinatesChildGroup, both
            // assigned before the helpers are first called. This helper places a collection
            // through DefineOrdered rather than the currentIndex counter, with responsive column
            // order 0.
            PropertyMetadataDescriptor DefineRelationTable<TPropertyType>(Expression<Func<EntityWithExtenders<EmployeeVM, int>, TPropertyType>> getPropertyExpression, PropertyGroup propGroup, PageGroup pgGroup, Page page)
            {
                return DefineOrdered(getPropertyExpression)
                    .SetGroup(propGroup)
                    .SetResponsiveColumnSettingOrder(0)
                    .SetPageToGroup(pgGroup, page);
            }

            // Adds one field of a Managers row, an EmployeeRelation, to the managers child panel
            // on the given page, using columnOrder as its responsive column order.
            PropertyMetadataDescriptor DefineManagerField<TFieldType>(Expression<Func<EmployeeRelation, TFieldType>> getPropertyExpression, PageGroup pgGroup, Page page, int columnOrder)
            {
                return DefineOrderedChildItem<EmployeeRelation, TFieldType>(x => x.Entity.Managers, getPropertyExpression)
                    .SetGroup(managersChildGroup)
                    .SetPageToGroup(pgGroup, page)
                    .SetResponsiveColumnSettingOrder(columnOrder);
            }

            // Works like DefineManagerField, but for Subordinates rows and the subordinates child
            // panel.
            PropertyMetadataDescriptor DefineSubordinateField<TFieldType>(Expression<Func<EmployeeRelation, TFieldType>> getPropertyExpression, PageGroup pgGroup, Page page, int columnOrder)
            {
                return DefineOrderedChildItem<EmployeeRelation, TFieldType>(x => x.Entity.Subordinates, getPropertyExpression)
                    .SetGroup(subordinatesChildGroup)
                    .SetPageToGroup(pgGroup, page)
                    .SetResponsiveColumnSettingOrder(columnOrder);
            }
        }

        #endregion
    }
}
