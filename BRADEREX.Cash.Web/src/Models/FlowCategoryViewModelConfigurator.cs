/*
 * Configures the FlowCategory view model: its caption comes from the entity's Code, and Code,
 * Description and IsPredefined are ordered 0, 1 and 2 through post-increments of propOrder, the
 * last use skipping the increment since nothing follows.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{   
    public class FlowCategoryViewModelConfigurator : PredefinedContainerVMconfigurator<FlowCategory, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            int propOrder = 0;

            Define(e => e.Entity.Code).SetPropertyOrder(propOrder++);
            Define(e => e.Entity.Description).SetPropertyOrder(propOrder++);
            Define(e => e.Entity.IsPredefined).SetPropertyOrder(propOrder);
        }
    }
}
