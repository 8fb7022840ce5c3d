/*
 * Sets up how export-folder and import-folder entities appear on their cards. Each configurator's
 * InitializeCustomDisplay first runs the base setup, then defines the entity's properties one by
 * one with a running order counter, a property group and per-property options such as required, a
 * rich-text editor or a filtered lookup. The export card splits its fields between a general group
 * and a folder-properties group, while the import card keeps all of its fields in one group.
 */
using System;
using BRADEREX.Administration.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using SR = BRADEREX.Administration.Web.SR;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
  public class ExportFolderViewModelConfigurator : ViewModelConfigurator<ExportFolder, long>
  {
    public override string GetCaptionId(object entity)
    {
      // The card caption is taken from the folder's Code.
      return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
    }

    protected override void InitializeCustomDisplay()
    {
      base.InitializeCustomDisplay();

      // Code takes order 0 and each later Define pre-increments the counter, so Description gets
      // 1, Notes 2, Path 3 and so on; a new property is slotted in by placing its Define in
      // sequence, with no renumbering needed.
      int order = 0;

      // The group caption is passed as a delegate, so the SR text is read when the delegate is
      // called rather than fixed here.
      PropertyGroup generalInfoGroup = new PropertyGroup(
        () => SR.GeneralInfo,
        new ResponsiveGridLayoutBuilder(false));

      Define(e => e.Entity.Code)
        .SetPropertyOrder(order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.Description)
        .SetRequired()
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.Notes)
        .SetKendoEditor()
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      PropertyGroup eportFolderGroup = new PropertyGroup(
        () => SR.EportFolderProps,
        new ResponsiveGridLayoutBuilder(false));

      Define(e => e.Entity.Path)
        .SetPropertyOrder(++order)
        .SetGroup(eportFolderGroup);

      Define(e => e.Entity.SearchPattern)
        .SetPropertyOrder(++order)
        .SetGroup(eportFolderGroup);

      Define(e => e.Entity.Compress)
        .SetPropertyOrder(++order)
        .SetGroup(eportFolderGroup);
    }
  }

  public class ImportFolderViewModelConfigurator : ViewModelConfigurator<ImportFolder, long>
  {
    protected override void InitializeCustomDisplay()
    {
      base.InitializeCustomDisplay();

      int order = 0;

      // Unlike the export card's groups, this group is built with no caption and no layout
      // builder.
      PropertyGroup generalInfoGroup = new PropertyGroup();

      Define(e => e.Entity.Code)
        .SetPropertyOrder(order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.Description)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup)
        .SetRequired();

      Define(e => e.Entity.Notes)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup)
        .SetKendoEditor();

      Define(e => e.Entity.FldrPath)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.SearchPattern)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      // The structure lookup lists only structures whose UsedIn equals the Import usage value and
      // whose Active flag is true.
      EntityFilterParametersBuilder<Structure, long> structureFilterParameters = new EntityFilterParametersBuilder<Structure, long>();
      structureFilterParameters.Add(entity => entity.UsedIn, FilterOperator.Equal, StructureUsageType.Import.ToStringEnumVal());
      structureFilterParameters.Add(entity => entity.Active, FilterOperator.Equal, true.ToString(), false);

      // The lookup shows each structure by its Code and labels the field with the Structure entity
      // name from the BL resources instead of the property's own name.
      Define(e => e.Entity.ImportStructure)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup)
        .SetLookupDisplayProperty<Structure>(
          entity => entity.Code)
        .SetLookupPropertyFilters(structureFilterParameters)
        .SetDisplayName(MiroLin.Tech.BL.SR.EntityName_Structure);

      Define(e => e.Entity.AreFilesAllowedToDuplicate)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.AreFilesDeletedAfterImport)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);

      Define(e => e.Entity.ExtensionToRename)
        .SetPropertyOrder(++order)
        .SetGroup(generalInfoGroup);
    }

    protected override void InitializeActions(MiroLin.Web.Models.UserCardActionsModel model, int customAvailability = 0)
    {
      // A null model is rejected before it is handed to the base implementation.
      if (model == null)
        throw new ArgumentNullException(nameof(model));

      base.InitializeActions(model, customAvailability);
      // (Placed on the right-hand panel (RightPanel1) in its own version: this version's ActionPanelPlacement has Top/Bottom only.)
    }
  }
}
