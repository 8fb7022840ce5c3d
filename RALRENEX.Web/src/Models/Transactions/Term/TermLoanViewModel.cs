/*
 * Lays out the term loan edit form as nine pages in one page group and places each entity section
 * on its pages. After the base display setup runs, ConfigureDisplay creates the pages and defines
 * the top-level sections directly. It then hands a running display order counter by reference to
 * the page helpers, so each helper continues numbering where the previous one stopped. The cash
 * direction converter is fetched once from the IoC container and shared by the characteristics,
 * principal and regulated interests helpers.
 */
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModels;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using RALRENEX.Web.Models.Transactions.Term;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System.ComponentModel.DataAnnotations;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermLoanViewModel : TermTrnVmConfigurator<
        TermLoanVM,
        TermLoan,
        TermLoanSchedule,
        TermLoanTax,
        TermLoanFee,
        TermLoanPenalty,
        TermLoanSetup,
        TermLoanPayment,
        TermLoanScheduleModel,
        TermLoanPaymentModel>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // Runs after the base call, so the definitions made here come after whatever the base
            // configured.
            ConfigureDisplay();
        }

        protected void ConfigureDisplay()
        {
            var pageGroup = new PageGroup();

            // Page index: general info takes 0 and each later page pre-increments, so
            // characteristics gets 1 and schedule gets 8.
            int pageCount = 0;

            // Display order counter. Post-increment gives GeneralInfo 0 through Interests 5, which
            // leaves 6 for the first helper.
            int displayProportion = 0;

            var converter = IocContainer.Get<ICashDirectionConverter>();

            // This is the only page that passes true as the third argument.
            var generalInfoPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageCount, true);
            var characteristicsPage = new Page(() => SR.Characteristics, ++pageCount);
            var principalPage = new Page(() => SR.Principal, ++pageCount);
            var interestsPage = new Page(() => SR.Interests, ++pageCount);
            var regulatedInterestsPage = new Page(() => RALRENEX.BL.SR.RegulatedInterests, ++pageCount);
            var feesAndTaxesPage = new Page(() => SR.FeesAndTaxes, ++pageCount);
            var settlePage = new Page(() => SR.Settle, ++pageCount);
            var flowsPage = new Page(() => SR.Flows, ++pageCount);
            var schedulePage = new Page(() => SR.Schedule, ++pageCount);

            // General info, participants, properties and setup each appear on two pages, their own
            // and the settle page, so the settle page also carries them.
            Define(e => e.Entity.GeneralInfo)
                    .SetPropertyOrder(displayProportion++)
                    .SetPagesToGroup(pageGroup, new[] { generalInfoPage, settlePage });

            Define(e => e.Entity.Participants)
                    .SetPropertyOrder(displayProportion++)
                    .SetPagesToGroup(pageGroup, new[] { generalInfoPage, settlePage });

            Define(e => e.Entity.Properties)
                    .SetPropertyOrder(displayProportion++)
                    .SetPagesToGroup(pageGroup, new[] { characteristicsPage, settlePage });

            Define(e => e.Entity.Setup)
                    .SetPropertyOrder(displayProportion++)
                    .SetPagesToGroup(pageGroup, new[] { characteristicsPage, settlePage });

            Define(e => e.Entity.Amortizations)
                    .SetPropertyOrder(displayProportion++)
                    .SetPageToGroup(pageGroup, principalPage);

            Define(e => e.Entity.Interests)
                    .SetPropertyOrder(displayProportion++)
                    .SetPageToGroup(pageGroup, interestsPage);

            // Receives displayProportion by reference and may advance it. The investment category
            // and term loan subcategory are passed as the category pair for this transaction kind.
            ConfigureGeneralInformationPage(ref displayProportion, pageGroup, generalInfoPage, DITransactionCategory.Investment, DITransactionSubCategory.TermLoan);

            // Takes the counter by value, so the attachment order is whatever the general info
            // helper left, and the counter is not advanced here.
            this.ConfigureAttachmentForVM<TermLoanVM, TermLoan, long, TermLoanFileStore>(e => e.Entity.Files, displayProportion, IsForInsert, null)
                    .SetPageToGroup(pageGroup, generalInfoPage);

            ConfigureCharacteristicsPage(ref displayProportion, pageGroup, characteristicsPage, converter);

            ConfigurePrincipalPage(ref displayProportion, pageGroup, principalPage, converter);

            ConfigureInterestsPage(ref displayProportion, pageGroup, interestsPage);

            ConfigureRegulatedInterestsPage(ref displayProportion, pageGroup, regulatedInterestsPage, converter);

            ConfigureFeesAndTaxesPage(ref displayProportion, pageGroup, feesAndTaxesPage);

            ConfigureSettlePage(ref displayProportion, pageGroup, settlePage);

            ConfigureFormattedFlowsTable(ref displayProportion, pageGroup, flowsPage);

            // Called without the order counter, unlike the other page helpers.
            ConfigureSchedulePage(pageGroup, schedulePage);

            // Runs last, after every section has been defined.
            ConfigurePropertiesToSkip();
        }
    }
}
