namespace BRADEREX.Cash.BL.Setup
{
    using System.ComponentModel.DataAnnotations;

    using BRADEREX.GeneralSetup.BL;

    using JetBrains.Annotations;

    using MiroLin.BL;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tools;
    using SR = BRADEREX.Cash.BL.SR;

    /// <summary>
    /// Class CashBalanceStructure which gives the structure of cash balance.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("FBAF21BD-05F6-4AA4-891A-7D31C7FD6B09")]
    [DisplayEntityName(nameof(CashBalanceChartStructure), typeof(SR))]
    [EntityCategory(typeof(BRADEREX.Cash.BL.Modularity.SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, 100)]
    public class CashBalanceChartStructure : EntityUnboundStructureBase
    {
        /// <inheritdoc />
        public override FunctionalRightsContainer GetRightContainerForPrivateProfile()
        {
            // Private profiles of this chart are governed by the cash balance portlet rights
            // rather than by rights of their own.
            return new CashBalancePortletRights();
        }

        /// <summary>
        /// Gets or sets the instance type.
        /// </summary>
        [Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.GroupingType), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual CashBalanceChartAccountsGroupingType GroupingType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to shorten decimal values.
        /// </summary>
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ShortenDecimal), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool ShortenDecimal { get; set; }
    }
}
