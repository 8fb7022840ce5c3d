/*
 * Builds the display layout of the movable leasing transaction form. It creates eight pages that
 * all share one page group, then places the entity's main sections on those pages with a growing
 * property order. After that it hands the work to one configuration method per page. Most of these
 * take the property order counter by reference, so the order carries on from one to the next. The
 * last step marks the properties to skip.
 */
using BRADEREX.GeneralSetup.Web;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL.Data.Transactions;
using System.ComponentModel.DataAnnotations;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Modularity;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// Override of the base display hook that adds this form's own layout on top of the shared
        /// transaction layout.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Runs the base transaction display setup first, so the definitions below are applied
            // after it.
            base.InitializeCustomDisplay();
            ConfigureDisplay();
        }

        /// <summary>
        /// Builds the pages and fills them with sections, in a fixed order.
        /// </summary>
        protected void ConfigureDisplay()
        {
            // One group holds all eight pages, and every section below is attached to it.
            var basicPageGroup = new PageGroup();

            // Post-increment gives the pages orders 0 through 7 in the order they are declared.
            var pageOrder = 0;
            // The six sections defined directly below take orders 0 through 5, so the counter is 6
            // when it reaches the page methods.
            int propertyOrder = 0;
            // Resolved once from the container and shared by the characteristics, rent and
            // regulated interests page methods.
            var flowDirectionConverter = IocContainer.Get<ICashDirectionConverter>();

            // The only page created with selected set, so the form opens on it.
            var generalInformationPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageOrder++ /* Page Order #1*/, selected: true);
            var characteristicsPage = new Page(() => SR.Characteristics, pageOrder++ /* Page Order #2*/);
            var rentPage = new Page(() => SR.Rent, pageOrder++ /* Page Order #3*/);
            var regulatedInterestsPage = new Page(() => RALRENEX.BL.SR.RegulatedInterests, pageOrder++ /* Page Order #4*/);
            var feesAndTaxesPage = new Page(() => SR.FeesAndTaxes, pageOrder++ /* Page Order #5*/);
            var settlePage = new Page(() => SR.Settle, pageOrder++ /* Page Order #6*/);
            var flowPage = new Page(() => SR.Flows, pageOrder++ /* Page Order #7*/);
            var schedulePage = new Page(() => SR.Schedule, pageOrder++ /* Page Order #8*/);

            // General Information

            Define(e => e.Entity.GeneralInfo).SetPropertyOrder(propertyOrder++).SetPagesToGroup(basicPageGroup, new[] { generalInformationPage, settlePage });

            // Participants 

            Define(e => e.Entity.Participants).SetPropertyOrder(propertyOrder++).SetPagesToGroup(basicPageGroup, new[] { generalInformationPage, settlePage });

            // Properties and Characteristics

            Define(e => e.Entity.Properties).SetPropertyOrder(propertyOrder++).SetPagesToGroup(basicPageGroup, new[] { characteristicsPage, settlePage });

            // Movable Leasing Setup

            Define(e => e.Entity.Setup).SetPropertyOrder(propertyOrder++).SetPagesToGroup(basicPageGroup, new[] { characteristicsPage, settlePage });
            
            //Amortizations
            Define(e => e.Entity.Amortizations).SetPropertyOrder(propertyOrder++).SetPageToGroup(basicPageGroup, rentPage);

            // Interests

            Define(e => e.Entity.Interests).SetPropertyOrder(propertyOrder++).SetPageToGroup(basicPageGroup, rentPage);

            // Passing by reference lets this method continue the order count. The attachment call
            // that follows gets the counter by value, so it cannot move it forward.
            ConfigureGeneralInformationPage(ref propertyOrder, basicPageGroup, generalInformationPage);

            //Attachment
            this.ConfigureAttachmentForVM<MovableLeasingVM, MovableLeasing, long, MovableLeasingFileStore>(e => e.Entity.Files, propertyOrder, IsForInsert).SetPageToGroup(basicPageGroup, generalInformationPage);
            
            //characteristics page
            ConfigureCharacteristicsPage(ref propertyOrder, basicPageGroup, characteristicsPage, flowDirectionConverter);

            //rent page
            ConfigureRentPage(ref propertyOrder, basicPageGroup, rentPage, flowDirectionConverter);

            //regulated interests page
            ConfigureRegulatedInterestsPage(ref propertyOrder, basicPageGroup, regulatedInterestsPage, flowDirectionConverter);

            //fees and taxes page
            ConfigureFeesAndTaxesPage(ref propertyOrder, basicPageGroup, feesAndTaxesPage);

            //Settle page
            ConfigureSettlePage(ref propertyOrder, basicPageGroup, settlePage);

            //Formatted Flows
            ConfigureFormattedFlowsTable(ref propertyOrder, basicPageGroup, flowPage);

            //Schedule
            ConfigureSchedulePage(basicPageGroup, schedulePage);    
            
            // Called last, after every section and page has been defined.
            ConfigurePropertiesToSkip();
        }

    }
}
