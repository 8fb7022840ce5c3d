using System;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
	/// <summary>
	/// Вкладка.
	/// </summary>
	public class Page
	{
		/// <summary>
		/// Делегат для получения названия.
		/// </summary>
		protected Func<string> GetNameStringFunc { get; set; }

		/// <summary>
		/// Название.
		/// </summary>
		public string Name
		{
			get
			{
				// The name is computed on each read, so it can change between reads, for example
				// to follow the current culture.
				if (GetNameStringFunc != null)
					return GetNameStringFunc();
				return string.Empty;
			}
		}

		/// <summary>
		/// Порядок/позиция отображения вкладки.
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Отображается ли вкладка.
		/// </summary>
		public bool Selected { get; set; }

		/// <summary>
		/// Id вкладки.
		/// </summary>
		public string Id { get; internal set; }

		public string Class { get; set; }

		/// <summary>
		/// Конструктор класса <see cref="Page" />.
		/// </summary>
		public Page()
			: this(null, 0)
		{ }

		/// <summary>
		/// Конструктор класса <see cref="Page" />.
		/// </summary>
		/// <param name="getName">Делегат для получения названия.</param>
		/// <param name="order">Порядок отображения.</param>
		/// <param name="selected">Отображается ли вкладка.</param>
		public Page(Func<string> getName, int order = 0, bool selected = false, string @class = null)
		{
			GetNameStringFunc = getName;
			// A null class is stored as an empty string, so Class is never null after
			// construction.
			Class = string.IsNullOrEmpty(@class) ? string.Empty : @class;
			Order = order;
			Selected = selected;

			// Uses the same prefix as PageGroup.PAGE_PROPERTY. Math.Abs throws if the hash is
			// int.MinValue, and the Id is not guaranteed to be unique.
			Id = "Page_" + Math.Abs(Guid.NewGuid().GetHashCode()).ToStringInvariant();
		}
	}
}
