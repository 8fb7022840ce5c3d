/*
 * Fills the filter page for reports keyed to a single date. The base configurator calls
 * ConfigureFilterPage right after its shared Code, Profile and IsDefault fields and passes the
 * same order counter, so the fields added here come after those and before the output section.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    public abstract class BaseSingleDateReportFilterVMConfigurator<TFilter, TAccount, TFRContainer> :
        BaseReportFilterVMConfigurator<TFilter, TAccount, TFRContainer>
        where TFilter : SingleDateReportFilter<TAccount, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        protected override void ConfigureFilterPage(ref int i, Page page, PageGroup pageGroup)
        {
            // General group for fields specific to single-date reports, placed on the filter page
            // after the shared parameters.
            var generalGroup = new PropertyGroup(() => SR.General, true, null, false, true, true);

            // The counter is 3 on entry, so the report date takes order 3 and is set up with the
            // SlidingDate custom type.
            Define(f => f.ReportDateFormula)
                .SetDisplayName(SR.ReportDate)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyOrder(i++)
                .SetCustomType(CustomType.SlidingDate);

            // Accounts takes order 4, so OutputFormat gets 5 unless the options page adds fields
            // first.
            Define(f => f.Accounts)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page);
        }
    }
}
