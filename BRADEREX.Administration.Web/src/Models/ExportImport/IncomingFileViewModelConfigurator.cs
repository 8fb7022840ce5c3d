/*
 * Configures how the incoming-file card is laid out and which actions it offers.
 * InitializeCustomDisplay runs first and defines every shown property in turn. Each one gets a
 * display order from a shared counter, a property group, a page in the single page group, and
 * read-only, lookup, attachment or skip settings. The file's general data and its processing
 * results share the first page, and the creation and modification times go to a second page.
 * InitializeActions then adds a Details card action and puts the action panel at the top.
 */
namespace BRADEREX.Administration.Web.Models.ExportImport
{
    using System.Web.Mvc;

    using MiroLin.Tech.BL.Attachments;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tools;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

    using BRADEREX.Administration.Web.Controllers;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

    /// <summary>
    /// Represents the view model configurator for the <see cref="IncomingFileViewModel"/>.
    /// </summary>
    public class IncomingFileViewModelConfigurator : ViewModelConfigurator<IncomingFileViewModel, long>
    {
        #region Methods

        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs before the property definitions that follow.
            base.InitializeCustomDisplay();

            // Display order follows the sequence of the Define calls. The first property uses this
            // value as it stands (1), and each later one pre-increments it, so inserting or moving
            // a Define renumbers every property after it.
            int gPropertyOrder = 1;

            // This one page group holds both pages below, so the general and additional
            // information pages are shown together within it.
            PageGroup generalInformationPG =
                new PageGroup(
                    0,
                    true);
            // Page positions come from their own counter: the general page takes 0 and the
            // additional page takes 1 through the pre-increment below.
            int gPropertyOrderInPage = 0;

            Page generalInfoPage =
                new Page(
                    () => ALRIMEX.Web.Main.SR.GeneralInformation,
                    gPropertyOrderInPage,
                    true);

            Page additionalInfoPage =
                new Page(
                    () => MiroLin.Web.SR.AdditionalInfo,
                    ++gPropertyOrderInPage);

            // The first property placed in this group is ImportStructure, with order 1. Its lookup
            // shows the structure Code and lists only structures whose UsedIn equals the Import
            // usage value and whose Active flag is true.
            PropertyGroup generalInformationProperties =
                new PropertyGroup(
                    () => ALRIMEX.Web.Main.SR.GeneralInformation,
                    true);

            //Page 1
            Define(e => e.Entity.ImportStructure)
            .SetPropertyOrder(gPropertyOrder)
            .SetGroup(generalInformationProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage)
            .SetLookupDisplayProperty((Structure s) => s.Code)
            .SetDisplayName(MiroLin.Tech.BL.SR.EntityName_Structure)
            .SetLookupPropertyFilters(
                new EntityFilterParametersBuilder<Structure, long>()
                .Add(e => e.UsedIn, MiroLin.BL.FilterOperator.Equal, StructureUsageType.Import.ToStringEnumVal())
                .Add(e => e.Active, MiroLin.BL.FilterOperator.Equal, true.ToString(), false));

            // Order 2: whether the incoming file may be duplicated. This is one of the few
            // editable fields on the page.
            Define(e => e.Entity.IsAllowedToDuplicate)
            .SetPropertyOrder(++gPropertyOrder)
            .SetGroup(generalInformationProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            // Order 3: shown read-only.
            Define(e => e.Entity.LastModifiedDateTime)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(generalInformationProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            // On insert the parent folder is skipped and the counter is not advanced, so every
            // later order shifts down by one. For example, FileType is 4 on insert but 5 on edit,
            // where ParentFolder takes 4.
            if (IsForInsert)
            {
                Define(e => e.Entity.ParentFolder)
                .SetToSkip();
            }
            else
            {
                // On an existing record the parent folder is read-only and its lookup shows the
                // folder path rather than a code.
                Define(e => e.Entity.ParentFolder)
                .SetPropertyOrder(++gPropertyOrder)
                .SetDisabled()
                .SetGroup(generalInformationProperties)
                .SetPageToGroup(generalInformationPG, generalInfoPage)
                .SetLookupDisplayProperty<ImportFolder>(f => f.FldrPath);
            }

            // type
            Define(e => e.Entity.FileType)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(generalInformationProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage)
            .SetLookupDisplayProperty((AttachmentType r) => r.Name);

            // Attachment
            Define(e => e.Entity.FileStore)
            .SetPropertyOrder(++gPropertyOrder)
            .SetGroup(generalInformationProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage)
            .SetSingleFileAttachment();

            // Processing results get their own labelled group but stay on the general information
            // page, below the file data.
            PropertyGroup processingProperties =
                new PropertyGroup(
                    () => SR.Processing,
                    true);

            // All processing fields from here on are read-only.
            Define(e => e.Entity.FileState)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.ErrorMessage)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.Log)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            // The five counters (imported, updated, rejected, ignored, deleted) follow one another
            // in this exact order.
            Define(e => e.Entity.NumberOfEntitiesImported)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.NumberOfEntitiesUpdated)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.NumberOfEntitiesRejected)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.NumberOfEntitiesIgnored)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            Define(e => e.Entity.NumberOfEntitiesDeleted)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetGroup(processingProperties)
            .SetPageToGroup(generalInformationPG, generalInfoPage);

            // The audit timestamps have no property group and are placed on the second page, after
            // all the processing fields in display order.
            Define(e => e.Entity.CreationDateTime)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetPageToGroup(generalInformationPG, additionalInfoPage);

            Define(e => e.Entity.ModificationDateTime)
            .SetPropertyOrder(++gPropertyOrder)
            .SetDisabled()
            .SetPageToGroup(generalInformationPG, additionalInfoPage);

            // RegExp and Id are set as hidden inputs instead of visible fields.
            Define(e => e.Entity.RegExp)
            .SetHiddenInput(false);

            // (Hash left out: this version's files carry no hash.)

            Define(e => e.Entity.Id)
            .SetHiddenInput(false);

            // Пропускаем в общем интерфейсе

            Define(e => e.Entity.Default).SetToSkip();
            // These properties are left out of the card entirely, and none of them advances the
            // order counter.
            Define(e => e.Entity.Owner).SetToSkip();
            Define(e => e.Entity.WithExtenders).SetToSkip();
            Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
        }

        /// <summary>
        /// Adds the card's actions on top of those the base configurator adds.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The model is checked before the base call, so a null model fails here with the
            // parameter name.
            if (model == null)
            {
                throw new System.ArgumentNullException("model");
            }

            base.InitializeActions(model, customAvailability);

            // The Details action of IncomingFileController is registered on the card, routed
            // through this configurator's actions controller settings.
            model
                .AddCardAction<IncomingFileController>(
                c => c.Details(0),
                ActionsControllerTypeName,
                ActionsControllerNamespace,
                ActionsControllerName)
                .SetAvailabilityMode(MiroLin.Web.AvailabilityMode.Always | customAvailability);

           // The action panel is placed at the top of the card.
           model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

        #endregion
    }
}
