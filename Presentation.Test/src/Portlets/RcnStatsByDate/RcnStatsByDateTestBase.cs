/*
 * Abstract test bases for the date-grouped reconciliation statistics portlet, each supplying data
 * to the generic statistic-portlet test base through overrides. The shared base defines the grid
 * column structure and one list of property names. Two subclasses differ only in their second
 * list: one returns it empty, the other names the bank and opposite-side imported and
 * not-reconciled counts.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using System.Linq;


namespace Presentation.Test.Portlets.RcnStatsByDate {

    /// <summary>
    /// The six type arguments tie the generic base to this portlet's filter, model, DTO, loader,
    /// grid builder and structure types.
    /// </summary>
    public abstract class RcnStatsByDateTestBase : BaseStatisticPortletTest<
        RcnStatsByDateFilter,
        RcnStatsByDateModel,
        RcnStatsByDateDto,
        RcnStatsByDateLoader,
        RcnStatsByDateGridBuilder,
        RcnStatsByDateStructure> {


        protected override RcnStatsByDateStructure GetStructure() {
            // Column numbering starts at 1 and each later column uses the pre-increment ++i, so
            // the eleven columns get numbers 1 through 11 in the order listed.
            int i = 1;
            return new RcnStatsByDateStructure {
                Columns = {
                    EntityUnboundStructureField.Create(i , nameof(RcnStatsByDateDto.FriendlyPeriodName)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Bnk_ImportedCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Bnk_NotRecOnStartCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Bnk_AutoReconciledCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Bnk_ManualReconciledCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Bnk_EntriesCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Opp_ImportedCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Opp_NotRecOnStartCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Opp_AutoReconciledCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Opp_ManualReconciledCount)),
                    EntityUnboundStructureField.Create(++i , nameof(RcnStatsByDateDto.Opp_EntriesCount))
                }
            };
        }

        /// <summary>
        /// Returns the six DTO member names handed to the base as its base-DTO ignore list: the row
        /// number, period name, date range, bank-to-GL filter and filter.
        /// </summary>
        protected override IEnumerable<string> BaseDtoIgnoreProps() {
            return new List<string>() {
                nameof(RcnStatsByDateDto.No),
                nameof(RcnStatsByDateDto.FriendlyPeriodName),
                nameof(RcnStatsByDateDto.DateFrom),
                nameof(RcnStatsByDateDto.DateTo),
                nameof(RcnStatsByDateDto.BnkIdToGlIdFilter),
                nameof(RcnStatsByDateDto.Filter)
            };
        }

    }

    public abstract class ModificationDateRcnStatsByDate : RcnStatsByDateTestBase {
        /// <summary>
        /// No names are returned, so this variant adds nothing to the dimension ignore list.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps() {
            return Enumerable.Empty<string>();
        }
    }

    public abstract class TrnDateRcnStatsByDate : RcnStatsByDateTestBase {
        /// <summary>
        /// Returns six names: the imported, not-reconciled-on-start and not-reconciled-on-end
        /// counts, each for the bank side and the opposite side.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps() {
            return new List<string>() {
                nameof(RcnStatsByDateDto.Bnk_ImportedCount),
                nameof(RcnStatsByDateDto.Bnk_NotRecOnStartCount), 
                nameof(RcnStatsByDateDto.Bnk_NotRecOnEndCount),
                nameof(RcnStatsByDateDto.Opp_ImportedCount),
                nameof(RcnStatsByDateDto.Opp_NotRecOnStartCount),
                nameof(RcnStatsByDateDto.Opp_NotRecOnEndCount)
            };
        }
    }


}
