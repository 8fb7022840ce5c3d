/*
 * Binds the short-term global schedule view to straight loan schedules, transactions and field
 * config, with no column changes of its own beyond the inherited short-term FillView.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
	using RALRENEX.BL.Schedule.ShortTerm;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для сделок по привлечению денежных средств.
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewStraightLoanGlobalSchedule : 
		ViewShortTermGlobalSchedule<StraightLoanSchedule, StraightLoan, StraightLoanScheduleFieldsConfig>
	{
		/// <summary>
		/// Only hands the entity path suffix to the base view.
		/// </summary>
		public ViewStraightLoanGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
	}
}
