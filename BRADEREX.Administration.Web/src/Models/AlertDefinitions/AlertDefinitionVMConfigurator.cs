/*
 * Defines the detail and edit form for an alert definition as three property groups: general
 * settings, users to deliver to, and content. Every property is registered in turn with
 * DefineOrdered and given its group, its editor widget and a responsive column order. Several
 * lookups are narrowed by the ClassId chosen on the same form: the condition lookup, the ticket
 * template lookup and the target user property tree. The general and users groups share one
 * two-column layout array, and the content group uses its own.
 */
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace BRADEREX.Administration.Web.Models.AlertDefinitions
{
    public class AlertDefinitionVMConfigurator :
        ViewModelConfigurator<AlertDefinition, int>
    {
        /// <summary>
        /// The caption for a shown alert definition comes from its Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Two column settings are shared by the general and users groups. For the first width
            // argument, the first column takes Col4 and the second takes Col4 plus an empty Col4,
            // so 4 + 4 + 4 fills a 12-column Bootstrap row. For the other three width arguments,
            // each column takes Col12, so the two columns stack.
            var responsiveColumnSettingsForSmallDetailsWindow = new[]
            {
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(
                        BootstrapColumnWidth.Col4,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(
                        BootstrapColumnWidth.Col4,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12),
                    new EmptyColumnBootstrap(
                        BootstrapColumnWidth.Col4,
                        BootstrapColumnWidth.Col0,
                        BootstrapColumnWidth.Col0,
                        BootstrapColumnWidth.Col0)),
            };

            var tabGeneral =
                new PropertyGroup(
                    () => SR.General, // Strings named SR
                    new FullResponsiveGridLayoutBuilder(
                        new PropertiesLayoutBuilder(), true, null, responsiveColumnSettingsForSmallDetailsWindow
                    ),
                    string.Empty);

            // 1st ordered column
            DefineOrdered(e => e.Entity.Code)
                .SetGroup(tabGeneral)
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.Description)
                .SetGroup(tabGeneral)
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.Notes)
                .SetGroup(tabGeneral)
                .SetKendoEditor()
                .SetResponsiveColumnSettingOrder(0);
            // The tree is built inside a lambda, so GetTypesTree(false, false) runs when the
            // editor needs it, not when the form is configured.
            DefineOrdered(e => e.Entity.ClassId)
                .SetGroup(tabGeneral)
                .SetDropDownTree(() => DropDownTreeHelper.GetTypesTree(false, false), false, false)
                .SetResponsiveColumnSettingOrder(0);
            // The result is kept in a variable so the ClassId filter can be chained on in the next
            // statement.
            var condition = DefineOrdered<EntityCondition>(e => e.Entity.Condition)
                .SetGroup(tabGeneral)
                .SetSingleSelectLookup(typeof(EntityCondition), true);
            // Only EntityCondition records whose ClassId equals the alert definition's ClassId are
            // offered, so a condition must belong to the class selected above.
            condition
                .SetPropertyFilteredBy(PropertyPathInfo.New<AlertDefinition>(x => x.ClassId), PropertyPathInfo.New<EntityCondition>(x => x.ClassId))
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.IsNotCondition)
                .SetGroup(tabGeneral)
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.IsOneAlertForAllEntries)
                .SetGroup(tabGeneral)
                .SetResponsiveColumnSettingOrder(0);

            // 2nd ordered column
            DefineOrdered(e => e.Entity.EntityHandle)
                .SetGroup(tabGeneral)
                .SetDropDownListEntity()
                .SetResponsiveColumnSettingOrder(1);
            // The cron expression on the related Job is given the custom data type "CronSchedule",
            // which picks its editor.
            DefineOrdered(e => e.Entity.Job.CronSchedule)
                .SetGroup(tabGeneral)
                .SetCustomDataType("CronSchedule", default(CustomType))
                .SetResponsiveColumnSettingOrder(0);
            // hidden
            DefineOrdered(e => e.Entity.Job.Id)
                .SetGroup(tabGeneral)
                .SetHiddenInput(displayValue: true);
            // DeliveryType uses a flags-enum editor, so more than one delivery type can be chosen
            // at once.
            DefineOrdered(e => e.Entity.DeliveryType)
                .SetGroup(tabGeneral)
                .SetFlagsEnum()
                .SetResponsiveColumnSettingOrder(1);


            // ShowUsers
            var tabUsers =
               new PropertyGroup(
                   () => SR.UsersToDeliver, // Strings named SR
                   new FullResponsiveGridLayoutBuilder(
                       new PropertiesLayoutBuilder(), true, null, responsiveColumnSettingsForSmallDetailsWindow
                   ),
                   string.Empty);

            // Users and roles are both multi-selects, so an alert can target any mix of individual
            // users and roles.
            DefineOrdered(e => e.Entity.TargetUsers)
                .SetKendoMultiSelect()
                .SetGroup(tabUsers)
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.TargetUserRoles)
                .SetKendoMultiSelect()
                .SetGroup(tabUsers)
                .SetResponsiveColumnSettingOrder(0);
            // The property tree is built from the selected ClassId, so the choices change when the
            // class changes.
            DefineOrdered(e => e.Entity.TargetUserProperty)
                .SetDropDownEntityTree(PropertyPathInfo.New<AlertDefinition>(x => x.ClassId))
                .SetGroup(tabUsers)
                .SetResponsiveColumnSettingOrder(0);


            // ShowContent
            var tabContent =
               new PropertyGroup(
                   () => MiroLin.Tech.BL.SR.Content, // Strings named SR
                   new FullResponsiveGridLayoutBuilder(
                       new PropertiesLayoutBuilder(), true, null, new[]
                       {
                           new ResponsiveColumnSettings(
                               new ColumnBootstrap(
                                   BootstrapColumnWidth.Col4,
                                   BootstrapColumnWidth.Col12,
                                   BootstrapColumnWidth.Col12,
                                   BootstrapColumnWidth.Col12)),
                           new ResponsiveColumnSettings(
                               new ColumnBootstrap(
                                   BootstrapColumnWidth.Col8,
                                   BootstrapColumnWidth.Col12,
                                   BootstrapColumnWidth.Col12,
                                   BootstrapColumnWidth.Col12)),
                       }
                   ),
                   string.Empty);

            // 1st ordered column
            DefineOrdered(e => e.Entity.Content.Title)
                .SetGroup(tabContent)
                .SetResponsiveColumnSettingOrder(0);
            // Templates are filtered twice. IsPredefined must equal false.ToString(), which is
            // "False", and ClassId must match the alert definition's ClassId.
            DefineOrdered(e => e.Entity.Content.Tckt)
                .SetGroup(tabContent)
                .SetSingleSelectLookup(typeof(TicketTemplate), true)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<TicketTemplate, long>()
                    // Not show predefined templates in the select as it can be really confusing for the final user
                    .Add(et => et.IsPredefined, FilterOperator.Equal, false.ToString())
                ).SetPropertyFilteredBy(PropertyPathInfo.New<AlertDefinition>(x => x.ClassId), PropertyPathInfo.New<TicketTemplate>(x => x.ClassId))
                .SetResponsiveColumnSettingOrder(0);
            DefineOrdered(e => e.Entity.Content.RenderTicketInNotification)
                .SetGroup(tabContent)
                .SetResponsiveColumnSettingOrder(0);
            // Text is the only content field at order 1, so it alone fills the wide Col8 column
            // with a rich-text editor.
            DefineOrdered(e => e.Entity.Content.Text)
                .SetGroup(tabContent)
                .SetResponsiveColumnSettingOrder(1)
                .SetKendoEditor();

            // 2nd ordered column
            DefineOrdered(e => e.Entity.Content.LinkPerEntity)
                .SetGroup(tabContent)
                .SetResponsiveColumnSettingOrder(0);
        }
    }
}
