/*
 * Configures the card for an employee relation type. Its caption comes from Code, and its display
 * puts Code, Description and Notes in one general group, in that order.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.EmployeeRelationType
{
    public class EmployeeRelationTypeViewModelConfigurator : ViewModelConfigurator<BRADEREX.GeneralSetup.BL.EmployeeRelationType, int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // Post-increment gives Code order 0 and Description order 1; Notes takes 2 without a
            // further increment.
            var order = 0;
            var generalGroup = new PropertyGroup();
            Define(e => e.Entity.Code).SetPropertyOrder(order++).SetGroup(generalGroup);
            Define(e => e.Entity.Description).SetPropertyOrder(order++).SetGroup(generalGroup);
            // Notes is the only field edited with the Kendo editor.
            Define(e => e.Entity.Notes).SetPropertyOrder(order).SetGroup(generalGroup).SetKendoEditor();
        }
    }
}
