/*
 * Binds the short-term global schedule view to bond credit schedules, transactions and field
 * config, so its columns come from the inherited short-term FillView.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
	using RALRENEX.BL.Schedule.ShortTerm;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для Бондовых кредитов.
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewBondCreditGlobalSchedule : 
		ViewShortTermGlobalSchedule<BondCreditSchedule, BondCredit, BondCreditScheduleFieldsConfig>
	{
		/// <summary>
		/// Only forwards the entity path suffix to the base view and adds no state.
		/// </summary>
		public ViewBondCreditGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
	}
}
