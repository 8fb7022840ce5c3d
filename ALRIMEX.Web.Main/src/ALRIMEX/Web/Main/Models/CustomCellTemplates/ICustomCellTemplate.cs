namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	/// <summary>
	/// Кастомная ячейка
	/// </summary>
	public interface ICustomCellTemplate
	{
		/// <summary>
		/// Код ячейки
		/// </summary>
		/// <returns>код шаблона</returns>
		string GetCode();

		/// <summary>
		/// Получить локализованное название шаблона для отображения
		/// </summary>
		/// <returns>локализованное название шаблона</returns>
		string GetLocalizedType();

		/// <summary>
		/// Клиентский шаблон для вывода данных о ячейки для Kendo
		/// </summary>
		/// <param name="data">данные, необходимые для построения ячейки</param>
		/// <returns>клиентский шаблон для вывода данных о ячейки для Kendo</returns>
		string GetClientSideTemplate(ICellData data);
	}
}
