/*
 * Binds the short-term global schedule view to term deposit schedules, transactions and field
 * config, and takes its columns from the inherited short-term FillView.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
	using RALRENEX.BL.Schedule.ShortTerm;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для Срочного вклада.
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewTermDepositGlobalSchedule : 
		ViewShortTermGlobalSchedule<TermDepositSchedule, TermDeposit, TermDepositScheduleFieldsConfig>
	{
		/// <summary>
		/// Forwards the entity path suffix to the base view with no state.
		/// </summary>
		public ViewTermDepositGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
	}
}
