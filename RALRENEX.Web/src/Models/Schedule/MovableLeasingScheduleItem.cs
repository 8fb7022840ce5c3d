namespace RALRENEX.Web.Models.Schedule
{
	using System;

	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;

	using RALRENEX.BL.Data.Transactions;
	using RALRENEX.BL.Schedule;

	/// <summary>
	/// Представление глобального графика для платежей лизинга.
	/// </summary>
	[ViewApplicability(Id = "1")]
	public class ViewMovableLeasingGlobalSchedule :
		ViewGlobalSchedule<MovableLeasingSchedule, MovableLeasing, MovableLeasingScheduleFieldsConfig>
	{
		/// <summary>
		/// The suffix is passed unchanged to the base view; this class adds only the leasing column
		/// set.
		/// </summary>
		public ViewMovableLeasingGlobalSchedule(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Columns appear in the grid in the order they are added here, so reordering these calls
		/// reorders the grid.
		/// </summary>
		protected override void FillView(
			EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// A null view would fail on the first column call, so it is rejected up front with the
			// parameter named.
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// This cast throws InvalidCastException if the config is not the leasing type, which
			// the base reports as TCalcFieldsConfig.
			var config = (MovableLeasingScheduleFieldsConfig)calcFieldsConfig;

			// Скрытая колонка
			parametersView.AddColumn<MovableLeasingSchedule, long>(
				entity => entity.GlobalVersion,
				hidden: true);

			// Теорет. дата платежа.
			parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.TheorDate);

			// Дата погашения.
			parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.MaturityDate);

			// Недисконт. сумм.
			parametersView.AddCalcColumn(config, t => t.FormattedAWP);

			// Сумма основного долга
			parametersView.AddCalcColumn(config, t => t.FormattedPrincipal);

			// Амортизация
			parametersView.AddCalcColumn(config, t => t.FormattedAmortization);

			// Расчетные проценты
			parametersView.AddCalcColumn(config, t => t.FormattedInterest);

			// Арендный платеж (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedNetRent);

			// Налоги на имущество (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedTaxes);

			// Арендный платеж выкупной (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedRentIT);

			// Прочие платежи лизинговые (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedFees);

			// Amount at the end of the period, shown next to the rent and fee columns.
			parametersView.AddCalcColumn(config, t => t.FormattedMaturityAmount);

			// гарантийный платеж (недисконт).
			parametersView.AddCalcColumn(config, t => t.FormattedGuarantyPayment);

			// Ставка дисконтирования.
			parametersView.AddCalcColumn(config, t => t.CalcRateWithPrecision);

			// Расчетные % по гр. ст.
			parametersView.AddCalcColumn(config, t => t.InterestRateWithPrecision);

			// Id валюты.
			parametersView.AddColumn<MovableLeasingSchedule, long>(
				entity => entity.Ccy.Id);

			// Идентификатор "Является процентными доходами".
			parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.IsInterest);

			// Количество дней (для расчета % по гр. ст.).
			parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.DaysNumber);

			// Фактическая дата платежа.
			parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.PaymentDate);

			// фактич. платеж
			parametersView.AddCalcColumn(config, t => t.ActualAmount);

			// расхождение
			parametersView.AddCalcColumn(config, t => t.Discrepancy);

			// Rows sort by version, then by theoretical date, both ascending, and within the same
			// keys regulated interest rows come first.
			parametersView.AddSorting<MovableLeasingSchedule, long>(
				entity => entity.GlobalVersion, OrderDirection.Asc);
			parametersView.AddSorting<MovableLeasingSchedule, long>(
				entity => entity.TheorDate, OrderDirection.Asc);

			// Sorting by this field is descending, so it needs no column of its own to take
			// effect.
			parametersView.AddSorting<MovableLeasingSchedule, long>(
				entity => entity.IsRegulatedInterest, OrderDirection.Desc);
		}
	}

	/// <summary>
	/// Элемент платежа для лизинга.
	/// </summary>
	public class MovableLeasingScheduleItem : BasePaymentScheduleItem, IShortTermScheduleData, ITransactionScheduleData
	{
		/// <summary>
		/// Арендный платеж.
		/// </summary>
		public decimal NetRent { get; set; }

		/// <summary>
		/// Арендный платеж выкупной.
		/// </summary>
		public decimal RentIT { get; set; }

		/// <summary>
		/// Гарантийный платеж.
		/// </summary>
		public decimal GuarantyPayment { get; set; }
	}
}
