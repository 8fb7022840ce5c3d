/*
 * Sets up the flow code card view model. The caption resolver reads the entity's Code.
 * InitializeCustomDisplay adds display order and subcategory lookup text on top of the base
 * configurator's setup.
 */
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL;


namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Card for a flow code; the card caption is taken from its Code.
    /// </summary>
    public class FlowCodeVmConfigurator : PredefinedContainerVMconfigurator<FlowCode, int>
    {
        /// <summary>
        /// The entity arrives untyped, and GetCaptionIdFromEntity is given a selector that reads
        /// Entity.Code from it.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // Calling the base first means the order and lookup settings below are applied after
            // whatever defaults it sets.
            base.InitializeCustomDisplay();
            // Fields appear in this order: code, description, subcategory, predefined flag.
            var orderNumber = 0;
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), orderNumber);
            // Pre-increment gives Code 0, Description 1, subcategory 2 and IsPredefined 3. A
            // postfix ++ here would give Description 0 too, so it would share Code's position.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), ++orderNumber);
            // The subcategory lookup shows "code - description", for example "A1 - Receipts".
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(
                MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(
                    e => e.Entity.FlowSubcategory), ++orderNumber), "{0} - {1}", new PropertyPathInfo((FlowSubcategory e) => e.Code), new PropertyPathInfo((FlowSubcategory e) => e.Description));

            // IsPredefined takes order 3 and gets no lookup or group settings here.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.IsPredefined), ++orderNumber);
        }
    }
}
