namespace RALRENEX.Web.Models.Schedule
{
	using System;

	using Newtonsoft.Json;

	/// <summary>
	/// Платежи графика.
	/// </summary>
	public class PaymentScheduleColumn
	{
		/// <summary>
		/// Имя поля.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Тип колонки: DateTime, String, Number, Date, Boolean, Object
		/// </summary>
		[JsonIgnore]
		public Type ColType { get; set; }

		/// <summary>
		/// Заголовок.
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// Признак, что колонка скрытая.
		/// </summary>
		public bool IsHidden { get; set; }

		/// <summary>
		/// Признак, что колонка входит в итого.
		/// </summary>
		public bool IncludeInTotal { get; set; }

		/// <summary>
		/// Формула, по которой вычисляется колонка в событии on_compute_value.
		/// </summary>
		public string Formula { get; set; }

		/// <summary>
		/// Признак, что колонка доступна только для чтения.
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Имя javascript типв.
		/// </summary>
		public string JsType { get; set; }

		/// <summary>
		/// Формат отображения.
		/// </summary>
		public string Format { get; set; }

		/// <summary>
		/// Точность для типа Double.
		/// </summary>
		public byte Decimals { get; set; }

	}
}
