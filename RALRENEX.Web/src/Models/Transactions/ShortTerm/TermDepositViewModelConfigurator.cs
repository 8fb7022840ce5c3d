/*
 * Sets up how a term-deposit view model is laid out for display. ConfigureDisplay runs after the
 * base display setup. It builds one page group of eight pages and places the top-level entity
 * properties on them. It then hands each page's fields to a Configure helper. One counter is
 * shared across every definition and gives each property a running display order.
 */
using MiroLin.BL;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{ 
    public class TermDepositViewModelConfigurator : ShortTermTrnVmConfigurator<TermDepositVM,
        TermDeposit, TermDepositTax, TermDepositFee, TermDepositPenalty, TermDepositSchedule,TermDepositScheduleModel>
    {
        protected override void InitializeCustomDisplay()
        {
            // Base setup runs first, so the page layout below is defined after it.
            base.InitializeCustomDisplay();

            ConfigureDisplay();
        }

        protected override DITransactionSubCategory TransactionSubCategory => DITransactionSubCategory.TermDeposit;

        protected void ConfigureDisplay()
        {
            var group = new PageGroup();

            // page numbers the tabs in creation order: general is 0, characteristics 1, and so on
            // up to schedule at 7. pro is the property order used across every page.
            int page = 0, pro = 0;

            var general = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, page, selected: true);
            var characteristics = new Page(() => SR.Characteristics, ++page);
            var interests = new Page(() => SR.Interests, ++page);
            var regInterests = new Page(() => BL.SR.RegulatedInterests, ++page);
            var feesAndTaxes = new Page(() => SR.FeesAndTaxes, ++page);
            var settle = new Page(() => SR.Settle, ++page);
            var flows = new Page(() => SR.Flows, ++page);
            var schedule = new Page(() => SR.Schedule, ++page);

            // A property listed with several pages shows on each of them. These four definitions
            // take orders 0 through 3.
            Define(e => e.Entity.GeneralInfo)
                .SetPropertyOrder(pro++)
                .SetPagesToGroup(group, new[] { general, settle });

            Define(e => e.Entity.Participants)
                .SetPropertyOrder(pro++)
                .SetPagesToGroup(group, new[] { general, settle });

            Define(e => e.Entity.Properties)
                .SetPropertyOrder(pro++)
                .SetPagesToGroup(group, new[] { characteristics, regInterests, settle });

            Define(e => e.Entity.Setup)
               .SetPropertyOrder(pro++)
               .SetPagesToGroup(group, new[] { characteristics, settle });

            // Passing pro by ref lets each helper carry on the numbering where the previous one
            // stopped. The attachment call is given pro by value, so it uses the current value and
            // does not advance it.
            ConfigureGeneralInformationPage(ref pro, group, general, DITransactionCategory.Investment);
            this.ConfigureAttachmentForVM<TermDepositVM, TermDeposit, long, TermDepositFileStore>(e => e.Entity.Files, pro, IsForInsert, null).SetPageToGroup(group, general);
            ConfigureCharacteristicsPage(ref pro, group, characteristics);
            ConfigureInterestsPage(ref pro, group, interests);
            ConfigureRegulatedInterestsPage(ref pro, group, regInterests);
            ConfigureFeesAndTaxesPage(ref pro, group, feesAndTaxes);
            ConfigureSettlePage(ref pro,group, settle);
            ConfigureFormattedFlowsTable(ref pro, group, flows);
            ConfigureSchedulePage(ref pro, group, schedule);
            // Runs after every page has been configured.
            ConfigurePropertiesToSkip();
        }
    }
}
