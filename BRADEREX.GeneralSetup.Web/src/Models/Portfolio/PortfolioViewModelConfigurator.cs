/*
 * Configures the portfolio edit card after the base display setup. Id and description go into one
 * untitled group with orders 0 and 1, both get the red border class, and Name is skipped.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Portfolio
{
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    public class PortfolioViewModelConfigurator : ViewModelConfigurator<BL.Portfolio, string>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            var defaultGroup = new PropertyGroup(() => string.Empty, false, string.Empty);
            int currentOrder = 0;

            // Properties
            Define(e => e.Entity.Id)
                .SetPropertyOrder(currentOrder)
                .SetGroup(defaultGroup)
                .SetAdditionalHtmlAttributes(new { @class = "border-color-red" });
            // Description carries the form-control, input-block and text-box classes in addition
            // to the red border class that Id also has.
            Define(e => e.Entity.Description)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(defaultGroup)
                .SetAdditionalHtmlAttributes(new { @class = "border-color-red form-control input-block text-box" });
            // Properties
            Define(e => e.Entity.Name).SetToSkip(true);
        }
    }
}
