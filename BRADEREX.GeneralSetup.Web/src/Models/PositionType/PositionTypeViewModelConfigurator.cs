/*
 * Sets how a PositionType is shown. The caption comes from Code, and Code, Description and Notes
 * are placed in one property group with orders 0, 1 and 2, and Notes is edited with the Kendo
 * editor.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.PositionType
{
    public class PositionTypeViewModelConfigurator : ViewModelConfigurator<BL.PositionType, short>
    {
        #region Methods

        public override string GetCaptionId(object entity) =>

            GetCaptionIdFromEntity(x => x.Entity.Code, entity);

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var order = 0;

            var mainInfoGroup = new PropertyGroup();

            Define(e => e.Entity.Code)
                .SetPropertyOrder(order++)
                .SetGroup(mainInfoGroup);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(order++)
                .SetGroup(mainInfoGroup);

            // Notes is last, so order is used without ++; a property added after it needs order++
            // here, or it will share order 2.
            Define(e => e.Entity.Notes)
                .SetPropertyOrder(order)
                .SetGroup(mainInfoGroup)
                .SetKendoEditor();

        }
        #endregion
    }
}
