/*
 * Configures the discount edit card. The base display setup runs first, then eight pages are
 * created. The entity's general info, participants, properties and setup blocks are spread over
 * those pages, and each page is filled by a shared Configure method. A single groupIndex counter
 * passed by ref orders every definition across pages, so reordering the calls reorders the card.
 * The subcategory and the RiskDays placement are the discount-specific overrides.
 */
namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModels;
    using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
    using RALRENEX.BL.Data.Transactions.ShortTerm;
    using RALRENEX.BL.Schedule.ShortTerm;
    using RALRENEX.Web;
    using MiroLin.BL;
    using RALRENEX.BL.Data.Transactions;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Controllers.AttachmentController;
    using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
    using BRADEREX.Cash.Web;
    using RALRENEX.Web.Models.Schedule;
    using BRADEREX.Cash.BL.Data;

    public  class DiscountViewModelConfigurator : ShortTermTrnVmConfigurator<DiscountVM, Discount, DiscountTax, DiscountFee, DiscountPenalty, DiscountSchedule, DiscountScheduleModel>
    {
        /// <summary>
        /// Calls the base setup before ConfigureDisplay, so the base definitions exist before the
        /// discount pages are added.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            ConfigureDisplay();
        }

        /// <summary>
        /// Tells the base configurator which transaction subcategory this card serves; it always
        /// returns Discount.
        /// </summary>
        protected override BL.Setup.Transaction.DITransactionSubCategory TransactionSubCategory
        {
            get
            {
                return BL.Setup.Transaction.DITransactionSubCategory.Discount;
            }
        }

        protected void ConfigureDisplay()
        {
            // One page group holds every page and definition created below.
            var generalInfoGroup = new PageGroup();

            var pageIndex = 0;

            var groupIndex = 0;
            // The positional third argument marks this page as selected; the remaining pages take
            // indexes 1 to 7 from ++pageIndex.
            var generalInformationPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageIndex, true);
            var charecteristicsPage = new Page(() => RALRENEX.Web.SR.Characteristics, ++pageIndex);
            var intersetsPage = new Page(() => RALRENEX.Web.SR.Interests, ++pageIndex);
            var RegulatedIntersetsPage = new Page(() => BL.SR.RegulatedInterests, ++pageIndex);
            var feesAndTaxesPage = new Page(() => RALRENEX.Web.SR.FeesAndTaxes, ++pageIndex);
            var settlePage = new Page(() => RALRENEX.Web.SR.Settle, ++pageIndex);
            var formatedFlows = new Page(() => RALRENEX.Web.SR.Flows, ++pageIndex);
            var schedulepage = new Page(() => RALRENEX.Web.SR.Schedule, ++pageIndex);

            // Orders 0 to 3 go to these four blocks, leaving groupIndex at 4 when
            // ConfigureGeneralInformationPage starts numbering its own fields. The settle page
            // receives all four blocks.
            Define(e => e.Entity.GeneralInfo).SetPropertyOrder(groupIndex++).SetPagesToGroup(generalInfoGroup, new[] { generalInformationPage, settlePage });
            Define(e => e.Entity.Participants).SetPropertyOrder(groupIndex++).SetPagesToGroup(generalInfoGroup, new[] { generalInformationPage, settlePage });
            Define(e => e.Entity.Properties).SetPropertyOrder(groupIndex++).SetPagesToGroup(generalInfoGroup, new[] { charecteristicsPage, RegulatedIntersetsPage, settlePage });
            Define(e => e.Entity.Setup).SetPropertyOrder(groupIndex++).SetPagesToGroup(generalInfoGroup, new[] { charecteristicsPage, settlePage });
            ConfigureGeneralInformationPage(ref groupIndex, generalInfoGroup, generalInformationPage, RALRENEX.BL.Setup.Transaction.DITransactionCategory.Financing);

            // groupIndex goes in by value, so the attachment definition shares its order number
            // with the first definition of the characteristics page.
            this.ConfigureAttachmentForVM<DiscountVM, Discount, long, DiscountFileStore>(e => e.Entity.Files, groupIndex, IsForInsert).SetPageToGroup(generalInfoGroup, generalInformationPage);

            ConfigureCharacteristicsPage(ref groupIndex, generalInfoGroup, charecteristicsPage);

            ConfigureInterestsPage(ref groupIndex, generalInfoGroup, intersetsPage);

            ConfigureRegulatedInterestsPage(ref groupIndex, generalInfoGroup, RegulatedIntersetsPage);

            ConfigureFeesAndTaxesPage(ref groupIndex, generalInfoGroup, feesAndTaxesPage);

            ConfigureSettlePage(ref groupIndex, generalInfoGroup, settlePage);

            ConfigureFormattedFlowsTable(ref groupIndex, generalInfoGroup, formatedFlows);

            ConfigureSchedulePage(ref groupIndex, generalInfoGroup, schedulepage);

            ConfigurePropertiesToSkip();
        }

        protected override void AddRiskDaysProp(ref int i, PropertyGroup propertyGroup, PageGroup pageGroup, Page page)
        {
            // Puts Setup.RiskDays at the caller's current order in the given property group and
            // page, then advances the caller's counter by one through the ref parameter.
            Define(e => e.Entity.Setup.RiskDays).SetPropertyOrder(i++).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page);
        }
    }
}
