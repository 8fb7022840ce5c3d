/*
 * Lays out the bond credit edit card. After the base display setup it creates eight pages and
 * assigns the entity's general info, participants, properties and setup blocks to them. It then
 * hands each page to a shared Configure method. One groupId counter, passed by ref, gives every
 * definition a running order across all pages, so the order of the Configure calls fixes the
 * display order. RiskDays is placed through the AddRiskDaysProp override.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class BondCreditViewModelConfigurator : ShortTermTrnVmConfigurator<BondCreditVM, BondCredit, BondCreditTax, BondCreditFee, BondCreditPenalty, BondCreditSchedule, BondCreditScheduleModel>
    {
        /// <summary>
        /// The base setup runs first, so the definitions made in ConfigureDisplay are added after
        /// whatever the base class defines.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            ConfigureDisplay();
        }

        protected override DITransactionSubCategory TransactionSubCategory => DITransactionSubCategory.BondCredit;

        protected void ConfigureDisplay()
        {
            var gr = new PageGroup(0, true);
            var idx = 0;
            var groupId = 0;

            // Page indexes run 0 to 7 in declaration order, and only this page is created
            // selected. Titles are passed as lambdas, so each resource string is read when its
            // delegate runs, not here.
            var PageInfo = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, idx, selected: true);
            var PageChars = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.Web.SR.Characteristics, ++idx);
            var PageInterests = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.BL.SR.Interests, ++idx);
            var PageRegInterests = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.BL.SR.RegulatedInterests, ++idx);

            var PageFeesAndTaxes = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.BL.SR.FeesAndTaxes, ++idx);
            var PageSettle = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.Web.SR.Settle, ++idx);
            var PageFlows = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.Web.SR.Flows, ++idx);
            var PageRunSchedule = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page(() => RALRENEX.BL.SR.Schedule, ++idx);

            // These four blocks take orders 0 to 3, leaving groupId at 4 for the page methods
            // below. The settle page lists all four blocks, and the properties block also appears
            // on the characteristics and regulated interests pages.
            Define<DITransactionGeneralInfo>(e => e.Entity.GeneralInfo).SetPropertyOrder(groupId++).SetPagesToGroup(gr, new[] { PageInfo, PageSettle });
            Define<DITransactionParticipants>(e => e.Entity.Participants).SetPropertyOrder(groupId++).SetPagesToGroup(gr, new[] { PageInfo, PageSettle });
            Define<DITransactionProperties>(e => e.Entity.Properties).SetPropertyOrder(groupId++).SetPagesToGroup(gr, new[] { PageChars, PageRegInterests, PageSettle });
            Define<ShortTermTransactionSetup>(e => e.Entity.Setup).SetPropertyOrder(groupId++).SetPagesToGroup(gr, new[] { PageChars, PageSettle });

            ConfigureGeneralInformationPage(ref groupId, gr, PageInfo, DITransactionCategory.Financing);

            // groupId is passed by value here, so the attachment definition does not advance the
            // counter and the characteristics page starts from the same number.
            this.ConfigureAttachmentForVM<BondCreditVM, BondCredit, long, BondCreditFileStore>(e => e.Entity.Files, groupId, IsForInsert, null).SetPageToGroup(gr, PageInfo);

            ConfigureCharacteristicsPage(ref groupId, gr, PageChars);
            ConfigureInterestsPage(ref groupId, gr, PageInterests);
            ConfigureRegulatedInterestsPage(ref groupId, gr, PageRegInterests);
            ConfigureFeesAndTaxesPage(ref groupId, gr, PageFeesAndTaxes);
            ConfigureSettlePage(ref groupId, gr, PageSettle);
            ConfigureFormattedFlowsTable(ref groupId, gr, PageFlows);
            ConfigureSchedulePage(ref groupId, gr, PageRunSchedule);

            ConfigurePropertiesToSkip();
        }

        protected override void AddRiskDaysProp(ref int i, PropertyGroup propertyGroup, PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page)
        {
            // Places Setup.RiskDays at the caller's current order and, since i is passed by ref,
            // advances the caller's counter by one for whatever that page defines next.
            Define(e => e.Entity.Setup.RiskDays).SetPropertyOrder(i++).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page);
        }
    }
}
