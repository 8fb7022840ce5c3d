/*
 * Defines the predefined table layout for the leasing operations schedule page.
 * FillPredefinedSettingsView takes an EntityViewParameters object and registers on it, in a fixed
 * sequence, stored entity columns, calculated columns supplied by the model's CalcFieldsConfig, a
 * CashFlows detail and three sort keys. Stored columns are chosen by property selectors on
 * MovableLeasingSchedule; calculated ones are chosen by selectors on the config object.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using System.Collections.Generic;
	using RALRENEX.BL.Schedule;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using RALRENEX.BL.Data.Transactions;
	
	/// <summary>
	/// График операций лизинга.
	/// </summary>
	public class MovableLeasingScheduleIndexModel : BaseScheduleIndexModel<MovableLeasingSchedule, MovableLeasing, MovableLeasingScheduleFieldsConfig>
	{
		/// <summary>
		/// Конструктор модели представления страницы "График операций лизинга".
		/// </summary>
		/// <param name="entityPathSuffix">Параметр пути.</param>
		/// <param name="contextDependentFilters">Контекстные фильтры.</param>
		public MovableLeasingScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
			
		 /// <summary>
		 /// Заполнить настройки отбражения.
		 /// </summary>
		 protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
			// The check comes before any registration, so a null argument throws before any column
			// is added.
			if (parametersView == null)
			{
				throw new System.ArgumentNullException(nameof(parametersView));
			}
			
			// The cast with "as" gives null when CalcFieldsConfig is not a
			// MovableLeasingScheduleFieldsConfig, and that value is passed unchanged to every
			// AddCalcColumn call below.
			var calcFieldsConfig = CalcFieldsConfig as MovableLeasingScheduleFieldsConfig;
			
			 // Блок видимых столбцов
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.TheorDate);
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.MaturityDate);
			 // Amount columns are calculated fields read through the config, not stored properties
			 // of the schedule entity.
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedAWP);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedPrincipal);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedAmortization);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedInterest);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedNetRent);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedTaxes);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedRentIT);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedFees);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedMaturityAmount);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.FormattedGuarantyPayment);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.CalcRateWithPrecision);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.InterestRateWithPrecision);
			 // The currency column is registered by the path to the related Ccy entity's Id, not
			 // by the Ccy entity itself.
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.Ccy.Id);
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.IsInterest);
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.DaysNumber);
			 parametersView.AddColumn<MovableLeasingSchedule, long>(entity => entity.PaymentDate);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.ActualAmount);
			 parametersView.AddCalcColumn(calcFieldsConfig, t => t.Discrepancy);
			
			parametersView.AddDetail<MovableLeasingSchedule, long>(entity => entity.CashFlows, 11);
			// Sort keys are added in this order: TheorDate ascending, then IsRegulatedInterest
			// descending, then IsCarryForward descending.
			parametersView.AddSorting<MovableLeasingSchedule, long>(entity => entity.TheorDate, MiroLin.BL.OrderDirection.Asc);
			parametersView.AddSorting<MovableLeasingSchedule, long>(entity => entity.IsRegulatedInterest, MiroLin.BL.OrderDirection.Desc);
			 parametersView.AddSorting<MovableLeasingSchedule, long>(entity => entity.IsCarryForward, MiroLin.BL.OrderDirection.Desc);
		 }
	}
}
