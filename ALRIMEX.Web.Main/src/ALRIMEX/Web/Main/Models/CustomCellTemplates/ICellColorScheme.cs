namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	/// <summary>Цвета ячейки</summary>
	public interface ICellColorScheme
	{
		/// <summary>Получить код ображения для типа без данных</summary>
		/// <returns>код ображения для типа без данных</returns>
		string GetCode();

		/// <summary>Получить информацию о типе без данных в виде json</summary>
		/// <returns>информацию о типе без данных в виде json</returns>
		string ToJson();
	}
}
