using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Web.Widgets
{
	/// <summary>
	/// Значение перечисления для параметра виджета
	/// </summary>
	public class EnumModel
	{
		/// <summary>
		/// Значение
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Отображаемое название
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Название группы
		/// </summary>
		public string GroupName { get; set; }
	}

	/// <summary>
	/// Параметр виджета
	/// </summary>
	public class WidgetParameter
	{
		/// <summary>
		/// Тип параметра
		/// </summary>
		public enum ParameterType
		{
			Bool,
			String,
			Numeric,
			Enum,
			LargeEnum,
			TimeSpan,
		}

		/// <summary>
		/// Тип перечисления (Enum или реализация IEnumProvider)
		/// </summary>
		public Type EnumParamType { get; set; }

		/// <summary>
		/// Возможные значения перечисления
		/// </summary>
		public IReadOnlyList<EnumModel> EnumParamValues
		{
			get
			{
				// Anything other than an enum or an IEnumProvider implementation gives an empty
				// list, not an error.
				if (EnumParamType == null || (!EnumParamType.IsEnum && !EnumParamType.GetInterfaces().Contains(typeof(IEnumProvider))))
					return Array.Empty<EnumModel>();

				Array values;
				string[] names;
				string[] groups;
				if (EnumParamType.IsEnum)
				{
					values = EnumParamType.GetEnumValues();
					// Captions are assumed to line up by position with GetEnumValues.
					names = LocalizationHelper.GetEnumCaptions(EnumParamType).Select(p => p.Value).ToArray();
					groups = null;
				}
				else
				{
					// Needs a public parameterless constructor; a new provider is created on every
					// read of this property.
					var provider = (IEnumProvider)Activator.CreateInstance(EnumParamType);
					values = provider.Values.ToArray();
					names = provider.Names.ToArray();
					groups = provider.Groups.ToArray();
				}

				var result = new EnumModel[values.Length];
				// Length comes from values; fewer names or groups than values make GetValue throw
				// IndexOutOfRangeException.
				for (int i = 0; i < values.Length; i++)
				{
					result[i] = new EnumModel
					{
						Value = values.GetValue(i)?.ToString(),
						DisplayName = names.GetValue(i)?.ToString(),
						GroupName = EnumParamType.IsEnum ? "" : groups?.GetValue(i)?.ToString()
					};
				}
				return result;
			}
		}

		/// <summary>
		/// Формат
		/// </summary>
		public string Format { get; set; }

		/// <summary>
		/// Минимальное значение
		/// </summary>
		public double Min { get; set; }

		/// <summary>
		/// Максимальное значение
		/// </summary>
		public double Max { get; set; }

		/// <summary>
		/// Тип параметра
		/// </summary>
		public ParameterType ParamType { get; set; }

		/// <summary>
		/// Имя параметра
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Отображаемое название параметра
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Значение параметра
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// Значение по умолчанию
		/// </summary>
		public object Default { get; set; }
	}
}
