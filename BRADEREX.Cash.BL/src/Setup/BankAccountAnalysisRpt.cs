/*
 * Sets up the bank account analysis report. A filter repository supplies the default filter, and
 * two right definitions tie the filter and column-layout settings to the report's rights. A
 * structure repository returns the current user's column layout. GetStructure reads the user's
 * saved layouts for this report and picks one by view id. If that finds nothing, it falls back to
 * the user's default layout and then to a built-in layout of eight columns.
 */
using NHibernate.Linq;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using System.Linq;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;

namespace BRADEREX.Cash.BL.Setup
{
    public class BankAccountAnalysisFilterRepository : BaseReportFilterRepository<BankAccountAnalysisRptFilter>
    {
        public override BankAccountAnalysisRptFilter GetDefaultFilter() =>
            BankAccountAnalysisRptFilter.GetDefault();
    }

    public class BankAccountAnalysisRptFilterRightDef : EntityProjectionSettingsRepositoryFltDef<BankAccountAnalysisRptFilter, BankAccountAnalysisFilterRepository, BankAccountAnalysisRptRights> { }

    public class BankAccountAnalysisStructureRepository : EntityUnboundStructureRepositoryBase<BankAccountAnalysisStructure>, IBankAccountAnalysisStructureRepository
    {
        #region Default settings
        /// <summary>
        /// Each read of this property builds a new structure, so a caller can change the returned
        /// layout without affecting later defaults.
        /// </summary>
        private static BankAccountAnalysisStructure DefaultStructure => new BankAccountAnalysisStructure
        {
            Columns =
            {
                EntityUnboundStructureField.Create(1, BankAccountAnalysisColumns.CREDIT_INTEREST),
                EntityUnboundStructureField.Create(2, BankAccountAnalysisColumns.DEBIT_INTEREST),
                EntityUnboundStructureField.Create(3, BankAccountAnalysisColumns.HOF),
                EntityUnboundStructureField.Create(4, BankAccountAnalysisColumns.HOA),
                EntityUnboundStructureField.Create(5, BankAccountAnalysisColumns.CNUD),
                EntityUnboundStructureField.Create(6, BankAccountAnalysisColumns.COMMISSIONS_SUM),
                EntityUnboundStructureField.Create(7, BankAccountAnalysisColumns.AMF),
                EntityUnboundStructureField.Create(8, BankAccountAnalysisColumns.TBAA)
            }
        };
        #endregion Default settings

        /// <summary>
        /// Get preferences for current user
        /// <para>
        /// <list type="bullet">
        /// <item>viewId = null, get user's default</item>
        /// <item>viewId = 0, get constant</item>
        /// <item>viewId &gt;0 , get by numeric value</item>
        /// </list> 
        /// </para>
        /// <para> Flow, if search did not hit anything</para>
        /// <list type="number">
        /// <item>search by user's default</item>
        /// <item>search by constant</item>
        /// </list>
        /// </summary>
        public BankAccountAnalysisStructure GetStructure(long? viewId)
        {
            // Saved layouts are looked up by the filter's root entity type and the
            // BANK_ACCOUNT_ANALYSIS key; they are loaded even for viewId 0, which does not use
            // them.
            var result = GetSettingsForCurrentUser(BankAccountAnalysisRptFilter.SAVED_ROOT_ENTITY_TYPE, "BANK_ACCOUNT_ANALYSIS");
            BankAccountAnalysisStructure defaultSetting = null;

            if (viewId.HasValue)
            {
                // A view id that matches no saved layout leaves defaultSetting null. For example,
                // viewId 7 with no layout of Id 7 falls back to the user's IsDefault layout, or to
                // the built-in layout if there is none.
                defaultSetting = viewId == 0 ? DefaultStructure : result.FirstOrDefault(x => x.Id == viewId);
            }

            return defaultSetting ?? result.FirstOrDefault(x => x.IsDefault) ?? DefaultStructure;
        }
    }
    public class BankAccountAnalysisStructureRightDef : EntityProjectionSettingsRepositoryViewDef<BankAccountAnalysisStructure, BankAccountAnalysisStructureRepository, BankAccountAnalysisRptRights> { }
}
