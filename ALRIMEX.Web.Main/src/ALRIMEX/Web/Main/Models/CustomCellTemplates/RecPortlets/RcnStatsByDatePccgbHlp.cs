/*
 * String keys for reconciliation statistics by date: one period name key, then four Bank keys with
 * Bnk_ values and four Opp keys with Opp_ values, the suffixes matching pairwise. As public
 * constants, their values are built into the assemblies that use them.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
	public static class RcnStatsByDatePccgbHlp
	{
		public const string FRIENDLY_PERIOD_NAME = "FriendlyPeriodName";

		#region Bank

		public const string BNK_AR_AND_MR_RECONCILED_MULTI_INFO = "Bnk_ArAndMrReconciledMultiInfo";

		public const string BNK_AR_AND_MR_RECONCILED = "Bnk_ArAndMrReconciled";

		public const string BNK_NOT_REC_ON_END_COUNT = "Bnk_NotRecOnEndCount";

		public const string BNK_REC_TO_REMAINING = "Bnk_RecToRemaining";

		#endregion

		#region Opp

		public const string OPP_AR_AND_MR_RECONCILED_MULTI_INFO = "Opp_ArAndMrReconciledMultiInfo";

		public const string OPP_AR_AND_MR_RECONCILED = "Opp_ArAndMrReconciled";

		public const string OPP_NOT_REC_ON_END_COUNT = "Opp_NotRecOnEndCount";

		public const string OPP_REC_TO_REMAINING = "Opp_RecToRemaining";

		#endregion
	}
}
