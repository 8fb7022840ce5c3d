/*
 * Configures the index rate card: the caption comes from the entity's code, and the four fields
 * sit in one shared group in a fixed order.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.IndexRate
{
    public class IndexRateViewModelConfigurator : ViewModelConfigurator<BL.IndexRate, int>
    {
        public override string GetCaptionId(object entity)
        {
            return this.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The counter starts at 0 and is pre-incremented, so Code, Description, Currency and
            // Basis get orders 0, 1, 2 and 3; a new field must be slotted into this chain.
            int order = 0;
            // One group instance is shared so that all four fields are placed together.
            var group = new PropertyGroup();
            this.Define(e => e.Entity.Code).SetPropertyOrder(order).SetGroup(group);
            this.Define(e => e.Entity.Description).SetPropertyOrder(++order).SetGroup(group);
            this.Define(e => e.Entity.Currency).SetPropertyOrder(++order).SetGroup(group);
            this.Define(e => e.Entity.Basis).SetPropertyOrder(++order).SetGroup(group);
        }


    }
}
