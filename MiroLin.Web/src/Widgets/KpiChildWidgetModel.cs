using System.Collections.Generic;

namespace MiroLin.Web.Widgets
{
	/// <summary>
	/// Специализированная модель кьюби-вижета
	/// </summary>
	public class KpiChildWidgetModel
	{
		/// <summary>
		/// Заголовок виджета (строка с ключем для id)
		/// </summary>
		public string Header
		{
			// Holds a resource key for the id rather than display text.
			get;
			set;
		}

		/// <summary>
		/// Список кьюби (строки с ключем для id)
		/// </summary>
		public IEnumerable<string> KPIs
		{
			// Each entry is a key string for the id, like Header.
			get;
			set;
		}

		/// <summary>
		/// Ссылка на список объектов
		/// </summary>
		public string Footer
		{
			get;
			set;
		}

		/// <summary>
		/// Всплывающая подсказка
		/// </summary>
		public string Tooltip
		{
			get;
			set;
		}

		/// <summary>
		/// Ссылка на список объектов
		/// </summary>
		public string ClickUrl
		{
			get;
			set;
		}
	}
}
