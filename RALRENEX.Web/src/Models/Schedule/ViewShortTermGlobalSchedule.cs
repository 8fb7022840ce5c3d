namespace RALRENEX.Web.Models.Schedule
{
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions;
	using RALRENEX.BL.Data.Transactions.ShortTerm;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для краткосрочных транзакций.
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
	public abstract class ViewShortTermGlobalSchedule<TSchedule, TTrn, TCalcFieldsConfig>
		: ViewGlobalSchedule<TSchedule, TTrn, TCalcFieldsConfig>
		where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>, new()
		where TTrn : BaseTransactionDI, IShortTermTransaction, ITrnWithGlobalSchedule<TSchedule>, new()
		where TCalcFieldsConfig : ShortTermScheduleFieldsConfig<TSchedule, TTrn>, new()
	{
		protected ViewShortTermGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override void FillView(
			EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// The cast cannot fail for a config built from TCalcFieldsConfig, since the generic
			// constraint fixes the type; unlike the leasing view, this one adds no plain entity
			// columns or sorting.
			var config = (TCalcFieldsConfig)calcFieldsConfig;

			// Недисконт. сумм.
			parametersView.AddCalcColumn(config, t => t.FormattedAWP);

			// Сумма основного долга.
			parametersView.AddCalcColumn(config, t => t.FormattedPrincipal);

			// Начальная ЦБ
			parametersView.AddCalcColumn(config, t => t.FormattedInitial);

			// Амортизация.
			parametersView.AddCalcColumn(config, t => t.FormattedAmortization);

			// Расчетные проценты.
			parametersView.AddCalcColumn(config, t => t.FormattedInterest);

			// Дисконт.
			parametersView.AddCalcColumn(config, t => t.FormattedFees);

			// Проценты уплаченные (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedTaxes);

			// Сумма в конце периода.
			parametersView.AddCalcColumn(config, t => t.FormattedMaturityAmount);

			// Расчетные % по гр. ст.
			parametersView.AddCalcColumn(config, t => t.InterestRateWithPrecision);

			// фактич. платеж
			parametersView.AddCalcColumn(config, t => t.ActualAmount);

			// расхождение
			parametersView.AddCalcColumn(config, t => t.Discrepancy);
		}
	}
}
