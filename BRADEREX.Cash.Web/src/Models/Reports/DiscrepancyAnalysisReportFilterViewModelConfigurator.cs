/*
 * Sets up the filter screen of the discrepancy analysis report. The filter page adds two fields
 * after the base interval filters: a multi-select of cash flow statuses and an account lookup. The
 * options page puts the bank balance provider and the cash balance type into one balance group.
 * Both page methods take the order counter by reference, so each position carries on from what the
 * base class and earlier definitions used.
 */
using System.ComponentModel.DataAnnotations;

using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.Controllers.AttachmentController;

using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL;

using ALRIMEX.Web.Main.Models.ReportModel;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.Reports
{
    public class DiscrepancyAnalysisReportFilterViewModelConfigurator : BaseIntervalReportFilterVMConfigurator<DiscrepancyAnalysisRptFilter, BRADEREX.Cash.BL.Setup.Account2Cash, DiscrepancyAnalysisRptRights>
    {

        protected override void ConfigureFilterPage(ref int i, Page page, PageGroup pageGroup)
        {
            // The base fields are defined first so that the counter already points past them.
            base.ConfigureFilterPage(ref i, page, pageGroup);
            Define(e => e.CashFlowStatuses)
                .SetPropertyOrder(i++)
                .SetGroup(new PropertyGroup(() => BRADEREX.Cash.BL.SR.Status, true))
                .SetLabelSupress()
                .SetKendoMultiSelect()
                .SetPageToGroup(pageGroup, page);

            // Account lookups are narrowed by the account's branch code with the In operator.
            EntityFilterParametersBuilder<GeneralSetup.BL.Account, long> accountFilter = new EntityFilterParametersBuilder<GeneralSetup.BL.Account, long>();
            accountFilter.Add(entity => entity.Branch.Code, MiroLin.BL.FilterOperator.In, "", true);

            // The pre-increment leaves a gap: if i is 5 here, the statuses took 4 and the accounts
            // take 6.
            Define(e => e.Accounts)
                .SetPropertyOrder(++i)
                .SetGroup(new PropertyGroup(() => MiroLin.Tech.BL.SR.Accounts, true))
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(accountFilter);
                
        }

        protected override void ConfigureOptionsPage(ref int i, Page page, PageGroup pageGroup)
        {
            // One group instance is shared, so both option properties appear together under the
            // balance caption.
            PropertyGroup optionsPageGroup = new PropertyGroup(
                    () => SR.Balance,
                    new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 2));


            Define(e => e.BankBalanceProvider)
                .SetPropertyOrder(i++)
                .SetGroup(optionsPageGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.CashBalanceType)
            .SetPropertyOrder(i++)
                .SetGroup(optionsPageGroup)
                .SetPageToGroup(pageGroup, page);
        }
        
    }
}
