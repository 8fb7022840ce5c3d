/*
 * Configures how a GeneralFee is shown and edited: the caption is read from the fee's Code, and
 * InitializeCustomDisplay runs the base setup before DefineProperties lays out the fields. All
 * fields sit in one page group split into a general-info page and a steps page. Code, currency,
 * flow subcategory and description form an identification group, the four cost amounts form a
 * costs group, and the calculation type and fee steps go on the steps page. One counter numbers
 * the properties in definition order, so moving a Define call changes its position.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    public class GeneralFeeViewModelConfigurator : ViewModelConfigurator<GeneralFee, int>
    {
        public override string GetCaptionId(object entity)
        {
            return this.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base call comes first, and the property definitions below are applied after it.
            base.InitializeCustomDisplay();

            this.DefineProperties();
        }

        private void DefineProperties()
        {
            // Every SetPageToGroup call below attaches its page to this single page group.
            var generalInfoPageGroup = new PageGroup(0, true);
            var gemeralInfoPage = new Page(() => GeneralSetup.Web.SR.GeneralInfo, 0, true);
            var feeStepsPage = new Page(() => Web.SR.Steps, 1, false);

            // Both property groups are built with identical layout arguments and differ only in
            // caption.
            var identificationPropertyGroup = new PropertyGroup(() => Web.SR.Identification,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
                null, true, true, null, true, null);
            var costsPropertyGroup = new PropertyGroup(() => Web.SR.Costs,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
                null, true, true, null, true, null);

            // Code takes order 0 and each later Define pre-increments, so Currency gets 1,
            // FlowSubcategory 2, Description 3, the four costs 4 to 7, CalculationType 8, and the
            // fee steps 9.
            int i = 0;
            this.Define(x => x.Entity.Code).SetPropertyOrder(i).SetGroup(identificationPropertyGroup)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage);
            this.Define(x => x.Entity.Currency).SetPropertyOrder(++i).SetGroup(identificationPropertyGroup)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage);
            var flowSubcategoryDescriptor = this.Define(x => x.Entity.FlowSubcategory).SetPropertyOrder(++i)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage).SetTableColspan(3)
                .SetGroup(identificationPropertyGroup);
            var flowSubcategoryFilter = new EntityFilterParametersBuilder<FlowSubcategory, int>();
            // The lookup offers only subcategories whose Direction equals the numeric value of
            // TrxDirection.Debit, passed as a string, so a fee can only be tied to an outgoing flow.
            flowSubcategoryFilter.Add(entity => entity.Direction, FilterOperator.Equal, ((int)TrxDirection.Debit).ToString());
            flowSubcategoryDescriptor.SetLookupPropertyFilters(flowSubcategoryFilter);
            this.Define(x => x.Entity.Description).SetPropertyOrder(++i).SetTableColspan(3)
                .SetGroup(identificationPropertyGroup).SetPageToGroup(generalInfoPageGroup, gemeralInfoPage);
            // This one anonymous object is shared by all four cost fields and is added to their
            // existing HTML attributes (AddToExisting) rather than replacing them.
            var costHtmlAttributes = new { rowColspan = 1, spinEditColspan = 6 };
            this.Define(x => x.Entity.FixedCost).SetPropertyOrder(++i)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage).SetGroup(costsPropertyGroup)
                .SetAdditionalHtmlAttributes(costHtmlAttributes, AdditionType.AddToExisting, true);
            this.Define(x => x.Entity.UnitCost).SetPropertyOrder(++i)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage).SetGroup(costsPropertyGroup)
                .SetAdditionalHtmlAttributes(costHtmlAttributes, AdditionType.AddToExisting, true);
            this.Define(x => x.Entity.MinimumCost).SetPropertyOrder(++i)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage).SetGroup(costsPropertyGroup)
                .SetAdditionalHtmlAttributes(costHtmlAttributes, AdditionType.AddToExisting, true);
            this.Define(x => x.Entity.MaximumCost).SetPropertyOrder(++i)
                .SetPageToGroup(generalInfoPageGroup, gemeralInfoPage).SetGroup(costsPropertyGroup)
                .SetAdditionalHtmlAttributes(costHtmlAttributes, AdditionType.AddToExisting, true);

            //Calculation type group
            var calculationTypeGroup = new PropertyGroup(() => Cash.BL.SR.CalculationType, true, null, true, true, true, null);
            // CalculationType is shown as an enum choice with its label suppressed, in its own
            // group on the steps page rather than on general info.
            this.Define(x => x.Entity.CalculationType).SetPropertyOrder(++i).SetEnumChoice(true, false, null).SetLabelSupress(true, false).SetGroup(calculationTypeGroup).SetPageToGroup(generalInfoPageGroup, feeStepsPage);

            // The fee steps take the next order value, 9, and share the calculation type's group
            // and the steps page.
            this.ConfigureFees(x => x.Entity.FeeSteps, calculationTypeGroup, ++i, generalInfoPageGroup, feeStepsPage, 4);
        }
    }
}
