/*
 * Configures how a full-text search configuration is displayed and which actions its card offers.
 * InitializeCustomDisplay places Id and a read-only IsActive on one General information page.
 * InitializeActions adds three card buttons bound to the search configuration controller. Both
 * methods run the base class's setup first, so these definitions are layered on top of it. The
 * three actions take their controller type, namespace and name from the configurator's own
 * properties, and only the ReCreateIndex button asks for confirmation in a dialog.
 */
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;

namespace BRADEREX.Administration.Web.Models.SearchConfiguration
{
    using SR = ALRIMEX.Web.Main.SR;
    public class SearchConfigurationViewModelConfigurator : ViewModelConfigurator<MiroLin.Tech.BL.FullText.SearchConfiguration, Int32>
    {
        /// <summary>
        /// Настройка дополнительных свойств для моделей отображения
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The one page group and one page are both created with order 0; Id and IsActive are
            // both assigned to this page and property group, so the card has a single page.
            var infoGroup = new PageGroup(0, true);
            var infoPage = new Page(() => SR.GeneralInformation, 0, true);

            var infoPropertyGroup = new PropertyGroup(() => SR.GeneralInformation, true);

            this.Define(e => e.Entity.Id)
                .SetPropertyOrder(0)
                .SetGroup(infoPropertyGroup)
                .SetPageToGroup(infoGroup, infoPage);

            // IsActive is read-only on the card, so the flag is shown but cannot be edited here.
            // Its caption comes from the business-layer resource rather than the web SR alias.
            this.Define(e => e.Entity.IsActive)
                .SetReadOnly(true)
                .SetPropertyOrder(1)
                .SetGroup(infoPropertyGroup)
                .SetDisplayName(MiroLin.Tech.BL.SR.IsActive)
                .SetPageToGroup(infoGroup, infoPage);

            // This version's full-text index holds the menu's tasks only: a configuration stores no field set (Fields) to
            // define here.
        }

        /// <summary>
        /// Действия с карточками
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, Int32 customAvailability = 0)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);

            #region Кнопки карточки
            // Clone and DeleteSingle both get availability mode 0, and neither opens a dialog.
            model.AddCardAction((SearchConfigurationController controller) => controller.Clone(0),
                controllerTypeName: this.ActionsControllerTypeName,
                controllerNamespace: this.ActionsControllerNamespace,
                controllerName: this.ActionsControllerName)
                .SetAvailabilityMode(availabilityMode: 0);

            model.AddCardAction((SearchConfigurationController controller) => controller.DeleteSingle(0),
                    controllerTypeName: this.ActionsControllerTypeName,
                    controllerNamespace: this.ActionsControllerNamespace,
                    controllerName: this.ActionsControllerName)
                    .SetAvailabilityMode(availabilityMode: 0);

            // Unlike the other two buttons, this one has no SetAvailabilityMode call. It opens a
            // confirmation dialog with the re-create-index text and a Yes button.
            model.AddCardAction((SearchConfigurationController controller) => controller.ReCreateIndex(0),
                controllerTypeName: this.ActionsControllerTypeName,
                controllerNamespace: this.ActionsControllerNamespace,
                controllerName: this.ActionsControllerName)
                .SetDialogChoosing()
                .SetDialogText(() => SR.ReCreateIndexDialog)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes);
            #endregion

            // The panel placement is set after all three buttons have been added.
            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }
    }
}
