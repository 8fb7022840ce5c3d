/*
 * String keys for reconciliation result statistic cells, in a Bank region whose values start with
 * Bnk_ and an Opp region whose values start with Opp_. Most Opp keys repeat a Bnk key's suffix;
 * Bank also has an entity name key and a count-with-button key, and its imported AR/MR key ends in
 * MultiChart where Opp's does not. As public constants, their values are copied into every
 * assembly that uses them, so a changed value takes effect only after those are rebuilt.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
	public static class RcnResultStatsPCCGBHlp
	{
		#region Bank

		public const string BNK_ENTITY_NAME = "Bnk_EntityName";

		public const string BNK_ENTRIES_ON_START_COUNT = "Bnk_EntriesOnStartCount";

		public const string BNK_REC_ON_START_COUNT = "Bnk_RecOnStartCount";

		public const string BNK_PROPOSALS_COUNT = "Bnk_ProposalsCount";

		public const string BNK_NON_RECONCILED_COUNT = "Bnk_NonReconciledCount";

		public const string BNK_RECONCILED_ARMR_MULTIPLE_INFO = "Bnk_ReconciledARMRMultipleInfo";

		public const string BNK_NON_RECONCILED_COUNT_WITH_BTN = "Bnk_NonReconciledCountWithBtn";

		/// <summary>
		/// Here and in the next key, the value orders words differently from the name:
		/// ImportedCount2AR, not AR2 Imported.
		/// </summary>
		public const string BNK_AR2_IMPORTED_COUNT_COUNT = "Bnk_ImportedCount2ARCount";

		public const string BNK_MR2_IMPORTED_COUNT_COUNT = "Bnk_ImportedCount2MRCount";

		public const string BNK_IMPORTED_COUNT2_ARMR_MULTI_CHART = "Bnk_ImportedCount2ARMRMultiChart";

		public const string BNK_MR2_ENTRIES_COUNT = "Bnk_Entries2MRCount";

		public const string BNK_AR2_ENTRIES_COUNT = "Bnk_Entries2ARCount";

		#endregion

		#region Opp

		public const string OPP_ENTRIES_ON_START_COUNT = "Opp_EntriesOnStartCount";

		public const string OPP_REC_ON_START_COUNT = "Opp_RecOnStartCount";

		public const string OPP_PROPOSALS_COUNT = "Opp_ProposalsCount";

		public const string OPP_NON_RECONCILED_COUNT = "Opp_NonReconciledCount";

		public const string OPP_RECONCILED_ARMR_MULTIPLE_INFO = "Opp_ReconciledARMRMultipleInfo";

		public const string OPP_AR2_IMPORTED_COUNT = "Opp_ImportedCount2ARCount";

		public const string OPP_MR2_IMPORTED_COUNT = "Opp_ImportedCount2MRCount";

		public const string OPP_IMPORTED_COUNT2_ARMR = "Opp_ImportedCount2ARMR";

		public const string OPP_MR2_ENTRIES_COUNT = "Opp_Entries2MRCount";

		public const string OPP_AR2_ENTRIES_COUNT = "Opp_Entries2ARCount";

		#endregion
	}
}
