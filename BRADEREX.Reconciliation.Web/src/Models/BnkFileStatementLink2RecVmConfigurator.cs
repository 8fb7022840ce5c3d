/*
 * Sets how each property of the bank-file statement link view model is displayed.
 * InitializeCustomDisplay runs the base setup first and then orders the visible fields through one
 * shared counter. It puts the import errors in their own grid-laid group with three table columns
 * and makes the state, run and timestamps read-only. It also hides the account reference and skips
 * members not meant for display.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.GeneralSetup.BL;
using System.Linq.Expressions;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Reconciliation.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.BankArea;

namespace BRADEREX.Reconciliation.Web.Models;

public class BnkFileStatementLink2RecVmConfigurator : ExtenderVMConfigurator<BnkFileStatementLink2RecVm, long>
{
    protected override void InitializeCustomDisplay()
    {
        base.InitializeCustomDisplay();

        Define(e => e.Id).SetAdditionalControllerInfo();
        // State takes 0 and each ++order below takes the next value, so ImportErrors is 1, Run 2,
        // CreationDateTime 3 and ModificationDateTime 4; a new field must be slotted into this
        // sequence.
        var order = 0; 

        Define(e => e.State).SetPropertyOrder(order).SetDisabled();

        var importErrorsGroup = new PropertyGroup(
            () => BRADEREX.Reconciliation.BL.SR.ImportErrors, 
            new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));

        Define(e => e.ImportErrors).SetPropertyOrder(++order).SetGroup(importErrorsGroup);

        // Table column indices run 0, 1, 2 for Level, Description and PropertyName, and their
        // widths of 8, 76 and 16 em add up to 100 em.
        DefineTableField(e => e.ImportErrors, t => t.Level).SetTableField(MiroLin.Tech.BL.SR.Level, 0, width: 8, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.em);
        
        DefineTableField(e => e.ImportErrors, t => t.Description).SetTableField(MiroLin.Tech.BL.SR.Description, 1, width: 76, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.em);
        DefineTableField(e => e.ImportErrors, t => t.PropertyName).SetTableField(MiroLin.Tech.BL.SR.PropertyName, 2, width: 16, widthType: MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.em);

        // The run is shown through its OperationRegistry lookup, displaying the registry Id.
        Define(e => e.Run).SetPropertyOrder(++order).SetDisabled().SetLookupDisplayProperty<MiroLin.Tech.BL.RecEngine.OperationRegistry>(e => e.Id); //RO

        Define(e => e.CreationDateTime).SetPropertyOrder(++order).SetDisabled(); //RO
        Define(e => e.ModificationDateTime).SetPropertyOrder(++order).SetDisabled(); //RO

        Define(e => e.AccountRef).SetHiddenInput();

        Define(e => e.Default).SetToSkip();
        Define(e => e.WithExtenders).SetToSkip();
        Define(e => e.UseVMValidationOnModelBind).SetToSkip();
        Define(e => e.Owner).SetToSkip();
    }
}
