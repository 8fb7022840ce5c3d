/*
 * Sets the caption and field order for editing a budget category, after the predefined-container
 * configurator's own setup has run.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BudgetCode
{
    public class BudgetCategoryViewModelConfigurator : PredefinedContainerVMconfigurator<BL.BudgetCategory, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Post-increment gives Code 0, Description 1, Direction 2 and IsPredefined 3. The last
            // call skips the increment because nothing follows it.
            var orderIndex = 0;
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), orderIndex++);
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), orderIndex++);
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Direction), orderIndex++);
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.IsPredefined), orderIndex);
        }
    }
}
