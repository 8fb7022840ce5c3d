/*
 * Sets the caption and field order for editing a budget code, after the base configurator's setup
 * has run.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BudgetCode
{
    public class BudgetCodeVmConfigurator : PredefinedContainerVMconfigurator<BL.BudgetCode, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Pre-increment yields Code 0, Description 1, Category 2 and IsPredefined 3.
            var orderIndex = 0;
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), orderIndex);
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), ++orderIndex);
            // The category lookup formats each entry from code and description with "{0} - {1}".
            // For example, a category with code 7 and description Travel shows as "7 - Travel".
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define<BudgetCategory>(e => e.Entity.Category), ++orderIndex),"{0} - {1}", 
                PropertyPathInfo.Create((BudgetCategory e) => e.Code),
                PropertyPathInfo.Create((BudgetCategory e) => e.Description));
            PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.IsPredefined), ++orderIndex);
        }
    }
}
