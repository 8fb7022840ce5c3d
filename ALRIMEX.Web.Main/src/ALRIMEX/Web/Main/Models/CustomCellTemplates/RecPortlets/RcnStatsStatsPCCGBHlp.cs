/*
 * String keys for reconciliation statistic cells, six in the Bank region with Bnk_ values and six
 * in the Opp region with Opp_ values, each suffix appearing once in both. As public constants,
 * their values are built into the assemblies that use them, so a changed value needs those
 * assemblies rebuilt.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
	public static class RcnStatsStatsPCCGBHlp
	{
		#region Bank

		public const string BNK_NOT_REC_ON_START_COUNT = "Bnk_NotRecOnStartCount";

		public const string BNK_ENTRIES_COUNT = "Bnk_EntriesCount";

		public const string BNK_AUTO_RECONCILED_COUNT = "Bnk_AutoReconciledCount";

		public const string BNK_MANUAL_RECONCILED_COUNT = "Bnk_ManualReconciledCount";

		public const string BNK_IMPORTED_COUNT = "Bnk_ImportedCount";

		public const string BNK_REMAINING = "Bnk_Remaining";

		#endregion

		#region Opp

		public const string OPP_IMPORTED_COUNT = "Opp_ImportedCount";

		public const string OPP_NOT_REC_ON_START_COUNT = "Opp_NotRecOnStartCount";

		public const string OPP_ENTRIES_COUNT = "Opp_EntriesCount";

		public const string OPP_AUTO_RECONCILED_COUNT = "Opp_AutoReconciledCount";

		public const string OPP_MANUAL_RECONCILED_COUNT = "Opp_ManualReconciledCount";

		public const string OPP_REMAINING = "Opp_Remaining";

		#endregion
	}
}
