/*
 * Lays out the card for a link between two companies on the intercompany chart, together with its
 * table of account pairs. The two company fields are read-only, the pairs form a table, and each
 * row's fields sit in a two-column grid. Both account lookups in a row share one prefilter and are
 * further narrowed by the link's companies; the From lookup also fills the row's currency. The row
 * key is carried hidden and Owner is left out.
 */
using System;

using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    /// <summary>
    /// Конфигуратор представления связи компаний на схеме внутригрупповых расчетов.
    /// </summary>
    public class IntercoChartLinkViewModelConfigurator : ViewModelConfigurator<IntercoChartLink, long>
    {
        /// <summary>
        /// Конфигурирует представление.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Untitled group for the link's two companies; both are shown by company Code and
            // cannot be edited here.
            var group1 = new PropertyGroup();
            DefineOrdered(e => e.Entity.From)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(x => x.Code)
                .SetGroup(group1)
                .SetDisabled();
            DefineOrdered(e => e.Entity.To)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(x => x.Code)
                .SetGroup(group1)
                .SetDisabled();

            // The caption of the pairs table comes from a resource string through a lambda.
            var group2 = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Pairs);

            DefineOrdered(e => e.Entity.Pairs)
                .SetGroup(group2)
                .SetCustomType(CustomType.Table);

            // Row fields go into a captionless group with a two-column responsive grid and the
            // bottom-0 panel class.
            var layout = new ResponsiveGridLayoutBuilder(columns: 2);
            var group3 = new PropertyGroup(null, layout, panelCustomClass: "bottom-0");

            // One filter set serves both the From and To account lookups. It keeps only accounts
            // whose master is flagged intercompany, and adds two null-operator conditions on the
            // pair paths through Id to To and From.
            var subjectFilters = new EntityFilterParameters();
            subjectFilters.AddFilter(
                 PropertyPathInfo.Create<Account2Cash, bool>(e => e.Master.IsInterco), FilterOperator.Equal, true.ToString(), typeof(bool));
            subjectFilters.AddFilter(new PropertyPathInfo(typeof(IntercoChartLinkPair), nameof(IntercoChartLinkPair.Id), nameof(IntercoChartLinkPair.To)), FilterOperator.Null);
            subjectFilters.AddFilter(new PropertyPathInfo(typeof(IntercoChartLinkPair), nameof(IntercoChartLinkPair.Id), nameof(IntercoChartLinkPair.From)), FilterOperator.Null);

            var subjectPropertyFiltering = LookupPropertyPrefilterDescriptor.SetLookupPropertyFilters(DefineOrderedChildItem(e => e.Entity.Pairs, r => r.From)
                  .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(x => x.Master.Code), subjectFilters);

            // Narrows From accounts to those whose master owner Id equals the link's From company
            // Id. Choosing one sets the row's Ccy to the currency Id of the account's master, used
            // as both value and text.
            subjectPropertyFiltering = PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(subjectPropertyFiltering,
               new[]
               {
                                Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
                                    PropertyPathInfo.Create<IntercoChartLink, int>(e => e.From.Id),
                                    PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
                                    null)
               },
               new[]
               {
                                new InitializePropertyInfo
                                {
                                    TargetProperty = PropertyPathInfo.Create<IntercoChartLinkPair, string>(e => e.Ccy.Id),
                                    SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                    SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
                                }
               });
            subjectPropertyFiltering.SetGroup(group3);

            // The To lookup reuses the same subjectFilters instance, so a change to that set
            // affects both lookups.
            var objectPropertyFiltering = LookupPropertyPrefilterDescriptor.SetLookupPropertyFilters(DefineOrderedChildItem(e => e.Entity.Pairs, r => r.To)
                  .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(x => x.Master.Code), subjectFilters);

            // Adds two Equal dependencies. The account owner must match the link's To company, and
            // the account Id is tied to the row's selected From Id; this second tuple is the only
            // one with its first flag set true.
            objectPropertyFiltering = PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(objectPropertyFiltering,
               new[]
               {
                                Tuple.Create<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(
                                    PropertyPathInfo.Create<IntercoChartLink, int>(e => e.To.Id),
                                    PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
                                    FilterOperator.Equal.ToStringEnum(),
                                    null, false, false),
                                Tuple.Create<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(
                                    PropertyPathInfo.Create<IntercoChartLinkPair, long>(e => e.From.Id),
                                    PropertyPathInfo.Create<Account2Cash, long>(e => e.Id),
                                    FilterOperator.Equal.ToStringEnum(),
                                    null, true, false)
               })
                   .SetGroup(group3);

            // Currency is displayed by its Id; the From selection fills it, as set above.
            DefineOrderedChildItem(e => e.Entity.Pairs, r => r.Ccy).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(x => x.Id)
                   .SetGroup(group3);
            DefineOrderedChildItem(e => e.Entity.Pairs, r => r.IsDefault)
                   .SetGroup(group3);
            // The pair Id is a hidden input, so each row's key stays in the form without being
            // shown.
            DefineOrderedChildItem(e => e.Entity.Pairs, r => r.Id)
                   .SetGroup(group3)
                    .SetHiddenInput();
            // The row's Owner property is skipped, so it gets no field in the grid.
            DefineOrderedChildItem(e => e.Entity.Pairs, r => r.Owner)
                .SetToSkip();
        }
    }
}
