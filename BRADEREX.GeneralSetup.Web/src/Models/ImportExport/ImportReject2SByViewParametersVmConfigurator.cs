/*
 * Configures the settings form for the reject list view by placing the structure choice in an
 * entity-specific group as a lookup limited to structures used for import.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    /// <summary>
    /// Sets how the structure parameter is edited in the reject list view settings.
    /// </summary>
    public class ImportReject2SByViewParametersVmConfigurator : EntitySpecificViewParametersVmConfigurator<ImportReject2SByViewParametersVM>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so the field definitions below come after it.
            base.InitializeCustomDisplay();

            // The same group object is reused for the structure field below.
            var group = GetEntitySpecificGroup();

            // Id stays out of the form and is only used for display.
            Define(t => t.Id).SetHiddenInput(false);

            // The lookup lists only structures whose UsedIn is Import or Both, passed as one
            // semicolon-joined value to the In filter. The chosen structure is shown by its Code
            // at property order 20, with help text in a wider tooltip.
            Define(t => t.Structure)
                .SetDisplayName(MiroLin.Tech.BL.SR.EntityName_Structure)
                .SetPropertyOrder(20)
                .SetGroup(group)
                .SetLookupDisplayProperty<Structure>(it => it.Code)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<Structure, long>().Add(entity => entity.UsedIn, FilterOperator.In, $"{StructureUsageType.Import.ToStringEnumVal()};{StructureUsageType.Both.ToStringEnumVal()}"))
                .SetHelpText(
                    BRADEREX.GeneralSetup.Web.SR.RejectStructureHelp, 
                    template: "<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>"
                );
        }
    }
}
