/*
 * Sets the field order on the card of a batch-creation template, after the base configurator has
 * set up its default display.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    /// <summary>
    /// Card of a batch-creation template: its description, then its operations.
    /// </summary>
    public class BatchCreationTemplateViewModelConfigurator : VMConfigurator<BatchCreationTemplate, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, and the two orders are set after it.
            base.InitializeCustomDisplay();
            Define(e => e.Description).SetPropertyOrder(0);
            Define(e => e.Types).SetPropertyOrder(1);
        }
    }
}
