using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	/// <summary>
	/// The wildcard suffix applies this validator to every entity path of the statement.
	/// </summary>
	[FilterValidatorApplicability(EntityPathSuffix = "*", EntityId = ESBnkGlStatement.CLASS_ID)]
	public class ESBnkGlStatementFilterValidator : IFilterValidator
	{
		/// <summary>
		/// Проверяет параметры фильтра на доступность и корректность где
		/// </summary>
		/// <param name="filter">Фильтр для проверки</param>
		/// <param name="message">Сообщения об ошибках при валидации</param>
		/// <returns>TRUE - все хорошо, FALSE - есть проблемы </returns>
		public bool Validate(EntityFilterParameters filter, out string message)
		{
			// Every filter is accepted and no message is returned.
			message = null;
			return true;
		}
	}
}
