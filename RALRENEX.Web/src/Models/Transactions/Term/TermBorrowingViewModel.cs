/*
 * Defines how a term borrowing is displayed. A card uses the shared transaction card view and the
 * term-borrowing title. A view-model configurator spreads the entity's properties over nine pages
 * in one page group. InitializeCustomDisplay runs the base setup first and then ConfigureDisplay.
 * ConfigureDisplay creates the pages, places the top-level entity sections on them and then calls
 * the page helpers from the base configurator, which continue one running property order.
 */
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermBorrowingCardModel : WithAttachemntsCardModel<TermBorrowingViewModel>
    {
        public override string GetCardName()
        {
            return "_CommonTransactionCard";
        }

        /// <summary>
        /// The title comes from the business-layer resource strings rather than the web ones used
        /// for page titles.
        /// </summary>
        public override string GetEntityTitle() => RALRENEX.BL.SR.TermBorrowing;
    }

    public class TermBorrowingViewModel : TermTrnVmConfigurator<TermBorrowingVM, TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, 
        TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment, 
        TermBorrowingScheduleModel, TermBorrowingPaymentModel>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            ConfigureDisplay();
        }

        protected void ConfigureDisplay()
        {
            var pageGroup = new PageGroup(0, true);
            // pageGroupOrder sets page positions. The general page is 0 and each later page
            // pre-increments, so Characteristics is 1, Settle is 6 and Schedule is 8.
            // propertyOrder is one counter for every definition: the six Define calls take 0 to 5
            // by post-increment.
            int pageGroupOrder = 0, propertyOrder = 0;
            // The converter is resolved once here and shared by the Characteristics, Principal and
            // Regulated Interests helpers.
            var cashDirectionConverter = IocContainer.Get<BRADEREX.Cash.BL.Modularity.ICashDirectionConverter>();
            var page = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageGroupOrder, true, null);
            var pageChar = new Page(() => SR.Characteristics, ++pageGroupOrder, false, null);
            var pagePrincipal = new Page(() => SR.Principal, ++pageGroupOrder, false, null);
            var interestsP = new Page(() => SR.Interests, ++pageGroupOrder, false, null);
            var regIntP = new Page(() => RALRENEX.BL.SR.RegulatedInterests, ++pageGroupOrder, false, null);
            var feesAndTaxP = new Page(() => SR.FeesAndTaxes, ++pageGroupOrder, false, null);
            var settleP = new Page(() => SR.Settle, ++pageGroupOrder, false, null);
            var flows = new Page(() => SR.Flows, ++pageGroupOrder, false, null);
            var sched = new Page(() => SR.Schedule, ++pageGroupOrder, false, null);

            // GeneralInfo, Participants, Properties and Setup are each placed on two pages, their
            // own page and Settle. Amortizations and Interests each appear on a single page.
            Define(vm => vm.Entity.GeneralInfo)
                .SetPropertyOrder(propertyOrder++)
                .SetPagesToGroup(pageGroup, new[] { page, settleP });
            Define(vm => vm.Entity.Participants)
                .SetPropertyOrder(propertyOrder++)
                .SetPagesToGroup(pageGroup, new[] { page, settleP });
            Define(vm => vm.Entity.Properties)
                .SetPropertyOrder(propertyOrder++)
                .SetPagesToGroup(pageGroup, new[] { pageChar, settleP });
            Define(vm => vm.Entity.Setup)
                .SetPropertyOrder(propertyOrder++)
                .SetPagesToGroup(pageGroup, new[] { pageChar, settleP });
            Define(vm => vm.Entity.Amortizations)
                .SetPropertyOrder(propertyOrder++)
                .SetPageToGroup(pageGroup, pagePrincipal);
            Define(vm => vm.Entity.Interests)
                .SetPropertyOrder(propertyOrder++)
                .SetPageToGroup(pageGroup, interestsP);

            // The helpers take propertyOrder by ref, so their numbering starts at 6 after the
            // Define calls and stays continuous from one helper to the next. Financing and
            // TermBorrowing are passed as the category and subcategory for the general page.
            ConfigureGeneralInformationPage(ref propertyOrder, pageGroup, page, BL.Setup.Transaction.DITransactionCategory.Financing,
                BL.Setup.Transaction.DITransactionSubCategory.TermBorrowing);
            // This call gets propertyOrder by value, so it cannot advance the caller's counter,
            // and the Characteristics helper that follows continues from the value the general
            // page left. The attachments bind to Entity.Files with long keys and
            // TermBorrowingFileStore storage, and they are shown on the general page.
            this.ConfigureAttachmentForVM<TermBorrowingVM, TermBorrowing, long, TermBorrowingFileStore>(e => e.Entity.Files, propertyOrder, IsForInsert, null)
                .SetPageToGroup(pageGroup, page);
            ConfigureCharacteristicsPage(ref propertyOrder, pageGroup, pageChar, cashDirectionConverter);
            ConfigurePrincipalPage(ref propertyOrder, pageGroup, pagePrincipal, cashDirectionConverter);
            ConfigureInterestsPage(ref propertyOrder, pageGroup, interestsP);
            ConfigureRegulatedInterestsPage(ref propertyOrder, pageGroup, regIntP, cashDirectionConverter);
            ConfigureFeesAndTaxesPage(ref propertyOrder, pageGroup, feesAndTaxP);
            ConfigureSettlePage(ref propertyOrder, pageGroup, settleP);
            ConfigureFormattedFlowsTable(ref propertyOrder, pageGroup, flows);

            // The Schedule page helper receives no property order, unlike the helpers before it.
            ConfigureSchedulePage(pageGroup, sched);
            ConfigurePropertiesToSkip();
        }
    }
}
