/*
 * Binds the short-term global schedule view to discount schedules, transactions and field config,
 * so its column layout is the inherited short-term one.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
	using RALRENEX.BL.Schedule.ShortTerm;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для Дисконтных вексельных займы.
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewDiscountGlobalSchedule :
		ViewShortTermGlobalSchedule<DiscountSchedule, Discount, DiscountScheduleFieldsConfig>
	{
		/// <summary>
		/// Passes the entity path suffix through to the base view unchanged.
		/// </summary>
		public ViewDiscountGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
	}
}
