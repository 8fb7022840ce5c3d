/*
 * Defines two predefined column layouts for the treasury portlet over payment schedules, a short
 * one and an extended one, each tagged with its own applicability id. FillView receives the
 * structure to fill. Each override rejects null, sets the structure's Code label and replaces its
 * column set. Column positions come from a counter that starts at 1 and is pre-incremented for
 * each later column, so positions run without gaps in the order written. The extended view adds
 * authorization, interco and immediate-availability columns, plus custom-cell columns named by
 * constants from DiTreasuryCustomCellsConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Schedule;

namespace RALRENEX.Web.Models.Portlets
{
    [ViewApplicability(Id = "1")]
    public class DiTreasuryPredefinedView : BasePredefinedView<PaymentScheduleBase, DiTreasuryStructure>
    {
        public DiTreasuryPredefinedView(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// The view's own code comes from the resource string, while FillView stores a separate
        /// literal label on the structure.
        /// </summary>
        protected override string Code { get => SR.TreasurySimpleGrid; }

        /// <summary>
        /// Replaces any columns already on the structure rather than adding to them.
        /// </summary>
        protected override void FillView(DiTreasuryStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            parametersView.Code = "Dashboard Today";
            // j gives each column its position: Name gets 1, and every ++j hands the next column
            // one more. The ten columns here take 1 through 10, so RealAvailability ends at 10.
            var j = 1;
            parametersView.Columns = new HashSet<EntityUnboundStructureField>
            {
                EntityUnboundStructureField.Create(j, "Name"),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.OverdraftAuthority)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.BankAccountOverdraft)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.BankAvailability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.FinancingOutstranding)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.InvestmentOutstranding)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.FinancingAndInvestmentAvaliability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.IntercoOverdraftAuthorization)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.TheoreticalAvailability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.RealAvailability))
            };
        }
    }

    [ViewApplicability(Id = "2")]
    public class DiTreasuryPredefinedExtendedView : BasePredefinedView<PaymentScheduleBase, DiTreasuryStructure>
    {
        public DiTreasuryPredefinedExtendedView(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// Resource-backed code for the extended view, distinct from the literal label set in
        /// FillView.
        /// </summary>
        protected override string Code { get => SR.ViewWithLine; }

        protected override void FillView(DiTreasuryStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            parametersView.Code = "View with line";
            // Same numbering as the short view, over twenty columns: Name is 1,
            // FinancingAuthorization is 5 and INTERCOAVALIABILITYSERIE is 20. Inserting a column
            // shifts every later position by one.
            var j = 1;
            parametersView.Columns = new HashSet<EntityUnboundStructureField>
            {
                EntityUnboundStructureField.Create(j, "Name"),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.OverdraftAuthority)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.BankAccountOverdraft)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.BankAvailability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.FinancingAuthorization)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.FinancingOutstranding)),
                EntityUnboundStructureField.Create(++j, DiTreasuryCustomCellsConfiguration.FINANSINGAVAILABILITY),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.InvestmentAuthorization)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.InvestmentOutstranding)),
                EntityUnboundStructureField.Create(++j, DiTreasuryCustomCellsConfiguration.INVESTMENTAVAILABILITY),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.FinancingAndInvestmentAvaliability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.IntercoOverdraftAuthorization)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.IntercoAccountBalances)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.IntercoAvaliability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.ImmeditateAvailability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.TheoreticalAvailability)),
                EntityUnboundStructureField.Create(++j, nameof(DiTreasuryModel.RealAvailability)),
                EntityUnboundStructureField.Create(++j, DiTreasuryCustomCellsConfiguration.BANKAVAILABILITYSERIE),
                EntityUnboundStructureField.Create(++j, DiTreasuryCustomCellsConfiguration.FINANCINGANDINVESTMENTAVALIABILITYSERIE),
                EntityUnboundStructureField.Create(++j, DiTreasuryCustomCellsConfiguration.INTERCOAVALIABILITYSERIE)
            };
        }
    }
}
