/*
 * Base for the global schedule views: it returns the shared global schedule resource string as the
 * view code and reports the TCalcFieldsConfig type argument as the calc-fields config type. The
 * FillView overrides shown in subclasses cast their config argument to that same type.
 */
namespace RALRENEX.Web.Models.Schedule
{
    using SR = RALRENEX.BL.SR;

	using System;

	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL;
	using RALRENEX.BL.Data.Transactions;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика.
	/// </summary>
	/// <typeparam name="TSchedule">
	/// Тип графика.
	/// </typeparam>
	/// <typeparam name="TTrn">
	/// Тип транзакции.
	/// </typeparam>
	/// <typeparam name="TCalcFieldsConfig">
	/// Представление полей графика.
	/// </typeparam>
	public abstract class ViewGlobalSchedule<TSchedule, TTrn, TCalcFieldsConfig> 
		: BasePredefinedView<TSchedule, EntityViewParameters>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TTrn : BaseTransactionDI, ITrnWithGlobalSchedule<TSchedule>, new()
		where TCalcFieldsConfig : BaseScheduleFieldsConfig<TSchedule, TTrn>, new()
	{
		protected ViewGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				// Every schedule view derived from this class returns this same code.
				return SR.GlobalSchedule;
			}
		}

		protected override Type CalcFieldsConfigType
		{
			get
			{
				// A FillView override cast throws if the config it receives is not of this type.
				return typeof(TCalcFieldsConfig);
			}
		}
	}
}
