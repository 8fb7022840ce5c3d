namespace RALRENEX.Web.Models.Schedule
{
	using System.Collections.Generic;
	using RALRENEX.BL.Data.FinLines.Schedule;
	using RALRENEX.BL.Schedule;
	using RALRENEX.BL.Setup;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;

	/// <summary>
	/// График операций (на основе финансовой линии).
	/// </summary>
	public abstract class FinLineScheduleIndexModel<TSchedule, TFinLine, TCalcFieldsConfig> : BaseReadOnlyModel<TSchedule, long>
			where TSchedule : FinLineSchedule<TFinLine>, new()
			where TFinLine : BaseFinancialLine<TFinLine, TSchedule>, new()
			where TCalcFieldsConfig : FinLineScheduleFieldsConfig<TSchedule, TFinLine>, new()
	{
		/// <summary>
		/// Конструктор модели представления страницы "_FR_".
		/// </summary>
		/// <param name="entityPathSuffix">Параметр пути.</param>
		/// <param name="contextDependentFilters">Контекстные фильтры.</param>
		protected FinLineScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
		
		/// <summary>
		/// Получить фабрику конфигураций вычисляемых полей.
		/// </summary>
		/// <returns>Фабрика конфигураций вычисляемых полей.</returns>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			// Every line schedule model builds its calculated fields from its own config type over
			// the shared FinLineScheduleCalcFieldData, so a subclass changes its fields through
			// its type argument only.
			return GetCalcFieldsConfig<TCalcFieldsConfig, FinLineScheduleCalcFieldData>();
		}
	}
}
