namespace RALRENEX.Web.Models.Schedule
{	
	using System.Collections.Generic;
	using RALRENEX.BL.Data.FinLines.Schedule;
	using RALRENEX.BL.Setup;
	using RALRENEX.BL.Schedule;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	
	 /// <summary>
	 /// График операций (по лимиту кредитования).
	 /// </summary>
	public class CreditLineScheduleIndexModel : FinLineScheduleIndexModel<CreditLineSchedule, CreditLine, CreditLineScheduleFieldsConfig>
	{
		/// <summary>
		/// Конструктор модели представления страницы "_CCP_".
		/// </summary>
		/// <param name="entityPathSuffix">Параметр пути.</param>
		/// <param name="contextDependentFilters">Контекстные фильтры.</param>
		public CreditLineScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
	}
}
