/*
 * Display setup for the Company2Rec view model: it orders the Notes field, locks RecDirection
 * unless a setting allows redefinition, and hides the view-model-only flags.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.Data;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    public class Company2RecVmConfigurator : ExtenderVMConfigurator<Company2RecVm, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            int orderNr = 0;
            Define(e => e.Notes).SetPropertyOrder(orderNr).SetKendoEditor();
            // The condition is a lambda, so the setting is checked when the field is rendered, not
            // once at setup. The field is disabled when the setting is false.
            Define(e => e.RecDirection).SetDisabled((_, __) => !IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value);
            // Default, WithExtenders and UseVMValidationOnModelBind come from IViewModel rather
            // than from the entity, so they are skipped and never shown as fields.
            Define(e => e.Default).SetToSkip();
            Define(e => e.WithExtenders).SetToSkip();
            Define(e => e.UseVMValidationOnModelBind).SetToSkip();
        }
    }
}
