/*
 * Lays out the straight-loan card as eight pages in one group, assigns the entity's sections to
 * those pages, then hands each page's fields to inherited helpers. The running property order
 * genId is passed by ref through the helpers, so the call order sets the display order. The
 * Financing category is passed when the general information page is built.
 */
#region Usings

using System.Linq.Expressions;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;
using BRADEREX.GeneralSetup.Web;
using RALRENEX.BL;

#endregion

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanViewModelConfigurator : ShortTermTrnVmConfigurator<StraightLoanVM, StraightLoan, StraightLoanTax, StraightLoanFee, StraightLoanPenalty, StraightLoanSchedule, StraightLoanScheduleModel>
    {
        protected override void InitializeCustomDisplay()
        {
            // The inherited display setup runs before this card's own layout.
            base.InitializeCustomDisplay();
            ConfigureDisplay();
        }

        /// <summary>
        /// The straight loan reports its own sub-category; any logic keyed on the sub-category treats
        /// it that way.
        /// </summary>
        protected override DITransactionSubCategory TransactionSubCategory => DITransactionSubCategory.StraightLoan;

        protected void ConfigureDisplay()
        {
            var pagesGroup = new PageGroup();
            // pagesCounter is pre-incremented for each page, so the indexes run from 0 for General
            // info to 7 for Schedule, in declaration order.
            int pagesCounter = 0;
            // Each Define takes the current genId and advances it: GeneralInfo 0, Participants 1,
            // Properties 2, Setup 3, and the page helpers continue from 4.
            int genId = 0;
            var pgGeneralInfo = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pagesCounter, true);
            var pgCharacteristics = new Page(() => SR.Characteristics, ++pagesCounter);
            var pgInterests = new Page(() => SR.Interests, ++pagesCounter);
            var pgRegulatedInterests = new Page(() => BL.SR.RegulatedInterests, ++pagesCounter);
            var pgFeesAndTaxes = new Page(() => SR.FeesAndTaxes, ++pagesCounter);
            var pgSettle = new Page(() => SR.Settle, ++pagesCounter);
            var pgFlows = new Page(() => SR.Flows, ++pagesCounter);
            var pgSchedule = new Page(() => SR.Schedule, ++pagesCounter);

            // A section can sit on several pages; the Settle page reuses GeneralInfo,
            // Participants, Properties and Setup.
            Define(e => e.Entity.GeneralInfo)
                .SetPropertyOrder(genId++)
                .SetPagesToGroup(pagesGroup, new[] { pgGeneralInfo, pgSettle });

            Define(e => e.Entity.Participants)
                .SetPropertyOrder(genId++)
                .SetPagesToGroup(pagesGroup, new[] { pgGeneralInfo, pgSettle });

            Define(e => e.Entity.Properties)
                .SetPropertyOrder(genId++)
                .SetPagesToGroup(pagesGroup, new[] { pgCharacteristics, pgRegulatedInterests, pgSettle });

            Define(e => e.Entity.Setup)
                .SetPropertyOrder(genId++)
                .SetPagesToGroup(pagesGroup, new[] { pgCharacteristics, pgSettle });

            ConfigureGeneralInformationPage(ref genId, pagesGroup, pgGeneralInfo, DITransactionCategory.Financing);

            // genId is passed by value here and is not incremented, so the characteristics helper
            // starts from the same order value the attachments used.
            this.ConfigureAttachmentForVM<StraightLoanVM, StraightLoan, long, StraightLoanFileStore>(e => e.Entity.Files, genId, IsForInsert, null)
                .SetPageToGroup(pagesGroup, pgGeneralInfo);

            ConfigureCharacteristicsPage(ref genId, pagesGroup, pgCharacteristics);

            ConfigureInterestsPage(ref genId, pagesGroup, pgInterests);

            ConfigureRegulatedInterestsPage(ref genId, pagesGroup, pgRegulatedInterests);

            ConfigureFeesAndTaxesPage(ref genId, pagesGroup, pgFeesAndTaxes);

            ConfigureSettlePage(ref genId, pagesGroup, pgSettle);

            ConfigureFormattedFlowsTable(ref genId, pagesGroup, pgFlows);

            ConfigureSchedulePage(ref genId, pagesGroup, pgSchedule);

            // Runs after every page has defined its properties.
            ConfigurePropertiesToSkip();
        }
    }
}
