namespace RALRENEX.Web.Models.Schedule
{
	using System.Collections.Generic;
	using RALRENEX.BL.Data.FinLines.Schedule;
	using RALRENEX.BL.Setup;
	using RALRENEX.BL.Schedule;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	
	 /// <summary>
	 /// График операций (по линии авторизации).
	 /// </summary>
	public class AuthorizationLineScheduleIndexModel : FinLineScheduleIndexModel<AuthorizationLineSchedule, AuthorizationLine, AuthorizationLineScheduleFieldsConfig>
	{
		/// <summary>
		/// Конструктор модели представления страницы "_AL_".
		/// </summary>
		/// <param name="entityPathSuffix">Параметр пути.</param>
		/// <param name="contextDependentFilters">Контекстные фильтры.</param>
		public AuthorizationLineScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
	}
}
