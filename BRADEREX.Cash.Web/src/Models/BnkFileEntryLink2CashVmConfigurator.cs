/*
 * Configures how the link view model appears on its card. The base display settings are applied
 * first. Each shown property then gets a sort position, a read-only flag or a group, and the
 * import errors are laid out as a three-column table. The view model's own wiring members are
 * removed from display.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

namespace BRADEREX.Cash.Web.Models
{
    public class BnkFileEntryLink2CashVmConfigurator : ExtenderVMConfigurator<BnkFileEntryLink2CashVm, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // Runs the base setup first, so the definitions below are applied after it.
            base.InitializeCustomDisplay();

            Define(e => e.Id)
                .SetAdditionalControllerInfo(null, true);

            // Shared sort counter: State takes 0, and each later ++order hands out the next value.
            // This gives ImportErrors 1, Run 2, CreationDateTime 3 and ModificationDateTime 4.
            int order = 0;

            Define(e => e.State)
                .SetPropertyOrder(order)
                .SetDisabled(true);

            //Error list of imported cash transactions
            Define(e => e.ImportErrors)
                .SetPropertyOrder(++order)
                .SetGroup(new PropertyGroup(
                    () => BRADEREX.Cash.BL.SR.ImportErrors,
                    new ResponsiveGridLayoutBuilder(
                        new PropertiesLayoutBuilder(), true, null))
                );

            // The three error columns take indexes 0, 1 and 2 and widths of 8, 76 and 16 percent,
            // which add up to 100.
            DefineTableField(e => e.ImportErrors, t => t.Level)
                .SetTableField(MiroLin.Tech.BL.SR.Level, 0, width: 8, widthType: WidthType.PerCent);

            DefineTableField(e => e.ImportErrors, t => t.Description)
                .SetTableField(MiroLin.Tech.BL.SR.Description, 1, width: 76, widthType: WidthType.PerCent);

            DefineTableField(e => e.ImportErrors, t => t.PropertyName)
                .SetTableField(MiroLin.Tech.BL.SR.PropertyName, 2, width: 16, widthType: WidthType.PerCent);


            // The run is read-only and is shown by its OperationRegistry Id.
            Define(e => e.Run)
                .SetPropertyOrder(++order)
                .SetDisabled(true)
                .SetLookupDisplayProperty<MiroLin.Tech.BL.RecEngine.OperationRegistry>(l => l.Id);

            Define(e => e.CreationDateTime)
                .SetPropertyOrder(++order)
                .SetDisabled(true);

            Define(e => e.ModificationDateTime)
                .SetPropertyOrder(++order)
                .SetDisabled(true);

            Define(e => e.ImportedEntry)
                .SetHiddenInput(false, true);

            // These four members belong to the view model's own wiring rather than to the link's
            // data. They are skipped so they do not appear as card fields.
            Define(e => e.Default).SetToSkip(true);
            Define(e => e.WithExtenders).SetToSkip(true);
            Define(e => e.UseVMValidationOnModelBind).SetToSkip(true);
            Define(e => e.Owner).SetToSkip(true);
        }
    }
}
