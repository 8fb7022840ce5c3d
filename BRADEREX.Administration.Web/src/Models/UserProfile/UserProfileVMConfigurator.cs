/*
 * Configures how the user profile view model is laid out and edited on its card. Each shown entity
 * property gets an increasing display order and joins one shared property group with a responsive
 * grid layout, then gets its own editor: a custom string list, a Kendo multiselect fed by a
 * controller action, a Kendo editor or a settings tree view. The Filters and Layouts lists hide
 * entries through CheckIfTaskSettingsItemSkip, and several properties are left off the card.
 * InitializeActions adds a Details action on top of the base card actions.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using CoreTechSR = MiroLin.Tech.BL.SR;
using WebMainSR = ALRIMEX.Web.Main.SR;

namespace BRADEREX.Administration.Web.Models.UserProfile
{
    public class UserProfileVMConfigurator : ViewModelConfigurator<UserProfileVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The counter starts at zero and is pre-incremented for each later property, so the
            // order runs Code 0, Description 1, DefaultModuleCode 2, AllowedModulesList 3, Notes
            // 4, up to Settings 9. Inserting a property means adding another ++counter at the
            // right place.
            var counter = 0;
            // Every displayed property below is assigned to this single group, so they all render
            // in the same grid.
            var generalProperties = new PropertyGroup(null,
                new ResponsiveGridLayoutBuilder());
            Define(e => e.Entity.Code)
                .SetPropertyOrder(counter)
                .SetGroup(generalProperties);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties);

            Define(e => e.Entity.DefaultModuleCode)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetCustomStringList(CustomStringListHelper.GetModuleList, true)
                .SetCustomDataType("CustomStringList");


            // The definition is kept in a variable because its multiselect setup needs an
            // expression that is built on the next lines first.
            var projectMembersOrderProject = Define(e => e.Entity.AllowedModulesList)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties);

            // The call a => a.GetModuleListForMultiSelect(null) is built by hand as an expression
            // tree so GetControllerActionLink can turn it into an action link. GetMethod looks for
            // the overload taking exactly one string. If that method is renamed or its parameters
            // change, GetMethod returns null and Expression.Call throws when this configurator
            // initializes.
            var pRequestController = Expression.Parameter(typeof(UserProfileController), "a");
            projectMembersOrderProject
                .SetKendoMultiSelectCustom(ControllerTools.GetControllerActionLink<UserProfileController>(
                                               Expression.Lambda<Action<UserProfileController>>(
                                                   Expression.Call(pRequestController,
                                                                   typeof(UserProfileController).GetMethod(
                                                                       nameof(UserProfileController
                                                                                  .GetModuleListForMultiSelect),
                                                                       new[] { typeof(string) }
                                                                   ),
                                                                   Expression.Constant(null, typeof(string))
                                                               ), new[] { pRequestController }
                                               )
                                           ))
                .AddCssClasses("module-list")
                .SetDisplay(false, false, null, null, nameof(UserProfileVM.AllowedModulesList), 10000);

            Define(e => e.Entity.Notes)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetKendoEditor();

            Define(e => e.Entity.Type)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetDisabled();

            // Filters and Layouts use the same pattern: editable, not exported or imported, with a
            // skip rule on the list and a filter on the lookup.
            Define(e => e.Entity.Filters)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetReadOnly(false)
                .SetDisplayName(CoreTechSR.Filters)
                .SetExportable(null)
                .SetImportable(null)
                .SetListItemsToSkip(item => CheckIfTaskSettingsItemSkip<EntityFilterParameters, bool>(item,
                                        e => e.IsInternal, false))
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<EntityFilterParameters, long>
                {
                    { entity => entity.IsInternal, FilterOperator.Equal, true.ToString(), true }
                });

            Define(e => e.Entity.Layouts)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetReadOnly(false)
                .SetDisplayName(CoreTechSR.Layouts)
                .SetExportable(null)
                .SetImportable(null)
                .SetListItemsToSkip(item =>
                                        CheckIfTaskSettingsItemSkip<EntityViewParameters,
                                            bool>(item, e => e.IsInternal, false))
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<EntityViewParameters, long>
                {
                    { entity => entity.IsInternal, FilterOperator.Equal, true.ToString(), true }
                });


            Define(e => e.Entity.Dashboards)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetReadOnly(false)
                .SetDisplayName(CoreTechSR.Dashboards)
                .SetExportable(null)
                .SetImportable(null);

            // The tree view is told the store type ISet<AppSettingStore>, which it uses to edit
            // the stored settings.
            Define(e => e.Entity.Settings)
                .SetPropertyOrder(++counter)
                .SetGroup(generalProperties)
                .SetSettingsTreeView(typeof(ISet<AppSettingStore>))
                .SetReadOnly(false)
                .SetDisplayName(WebMainSR.Settings)
                .SetExportable(null)
                .SetImportable(null);

            // These properties are marked to be skipped, so none of them gets an editor on the
            // card.
            Define(e => e.Entity.AllowedModulesString)
                .SetToSkip();

            Define(e => e.Entity.Owner)
                .SetToSkip();

            Define(e => e.Entity.Default)
                .SetToSkip();

            Define(e => e.Entity.WithExtenders)
                .SetToSkip();

            Define(e => e.Entity.UseVMValidationOnModelBind)
                .SetToSkip();
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check runs before the base call, so the base implementation never receives
            // a null model.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            base.InitializeActions(model, customAvailability);

            // The Details action is registered through an expression on UserProfileController. It
            // uses the controller type name, namespace and name that this configurator exposes.
            model.AddCardAction<UserProfileController>(
                 e => e.Details(0)
                 , ActionsControllerTypeName
                 , ActionsControllerNamespace
                 , ActionsControllerName)
                 .SetAvailabilityMode(12);
        }

        /// <summary>
        /// The item is cast directly, so an object that is not a TTaskSettings throws
        /// InvalidCastException. The result is true, meaning skip, whenever the selected property
        /// differs from valueToCheck. EqualityComparer&lt;TPropType&gt;.Default handles value
        /// types, reference types and nulls alike.
        /// </summary>
        private static bool CheckIfTaskSettingsItemSkip<TTaskSettings, TPropType>(object item, Func<TTaskSettings, TPropType> propExpression, TPropType valueToCheck) where TTaskSettings : EntityProjectionSettingParameters
        {
            var taskSettings = (TTaskSettings)item;
            return !EqualityComparer<TPropType>.Default.Equals(propExpression.Invoke(taskSettings), valueToCheck);
        }
    }
}
