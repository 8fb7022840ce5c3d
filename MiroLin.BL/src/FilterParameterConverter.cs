using System;
using System.Globalization;

namespace MiroLin.BL
{
	/// <summary>
	/// Конвертер значений фильтра.
	/// </summary>
	public class FilterParameterConverter
	{
        /// <summary>	
        /// Создает экземпляр конвертера для указанного типа результата.	
        /// </summary>	
        /// <param name="outputType">Тип, в который необходмио конвертировать.</param>	
        public FilterParameterConverter(Type outputType)
        {
            this.OutputType = outputType;
        }

		/// <summary>
		/// Тип, в который конвертируем значение.
		/// </summary>
		Type OutputType { get; }

		/// <summary>
		/// Парсинг вещественного типа.
		/// </summary>
		/// <param name="arg">Значение для конвертации.</param>
		/// <param name="culture">Информация о культуре</param>
		/// <returns></returns>
		static decimal? ToDecimal(string arg, CultureInfo culture)
		{
			decimal value;
			// NumberStyles.Number allows a sign, thousands separators and a decimal point. A null
			// culture means the current culture is used. Text that does not parse, including null,
			// gives null rather than an exception.
			if (!decimal.TryParse(arg, NumberStyles.Number, culture, out value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// Парсинг целого типа.
		/// </summary>
		/// /// <param name="arg">Значение для конвертации.</param>
		/// <param name="culture">Информация о культуре</param>
		/// <returns></returns>
		static int? ToInt32(string arg, CultureInfo culture)
		{
			int value;
			// NumberStyles.Integer allows only a sign and surrounding whitespace, so "1,5" or "1
			// 000" gives null.
			if (!int.TryParse(arg, NumberStyles.Integer, culture, out value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// Парсинг целого типа.
		/// </summary>
		/// /// <param name="arg">Значение для конвертации.</param>
		/// <param name="culture">Информация о культуре</param>
		/// <returns></returns>
		static long? ToInt64(string arg, CultureInfo culture)
		{
			long value;
			if (!long.TryParse(arg, NumberStyles.Integer, culture, out value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// Парсинг целого типа.
		/// </summary>
		/// /// <param name="arg">Значение для конвертации.</param>
		/// <param name="culture">Информация о культуре</param>
		/// <returns></returns>
		static short? ToShort(string arg, CultureInfo culture)
		{
			short value;
			// Values outside the short range also give null; for example, "40000" gives null.
			if (!short.TryParse(arg, NumberStyles.Integer, culture, out value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// Парсинг целого типа.
		/// </summary>
		/// /// <param name="arg">Значение для конвертации.</param>
		/// <param name="culture">Информация о культуре</param>
		/// <returns></returns>
		static byte? ToByte(string arg, CultureInfo culture)
		{
			byte value;
			// Outside 0..255 the result is null; for example, "300" or "-1" gives null.
			if (!byte.TryParse(arg, NumberStyles.Integer, culture, out value))
			{
				return null;
			}

			return value;
		}

		/// <summary>
		/// Парсинг логического типа.
		/// </summary>
		/// <param name="arg">Строка для парсинга.</param>
		/// <returns></returns>
		static bool? ToBoolean(string arg)
		{
			bool result;
			// Only "True" or "False" (in any letter case) are accepted. "1" or "yes" gives null.
			if (!bool.TryParse(arg, out result))
			{
				return null;
			}

			return result;
		}

		/// <summary>
		/// Парсинг Guid.
		/// </summary>
		/// <param name="arg">Строка для парсинга.</param>
		/// <returns></returns>
		static Guid? ToGuid(string arg)
		{
			Guid result;
			if (!Guid.TryParse(arg, out result))
			{
				return null;
			}

			return result;
		}

		/// <summary>
		/// Парсинг enum.
		/// </summary>
		/// <param name="arg">Строка для парсинга.</param>
		/// <param name="enumType">Тип enum.</param>
		/// <returns></returns>
		static object ToEnum(string arg, Type enumType)
		{
			try
			{
				// The text may be a member name or a number. Name matching is case-sensitive, and
				// any parse failure gives null.
				return Enum.Parse(enumType, arg);
			}
			catch
			{
				return null;
			}
		}

        /// <summary> 
        /// Конвертирует указанное значение в рассчитанный при создании конвертера тип
        /// </summary> 
        /// <param name="value">Значение, которое необходимо конвертировать.</param> 
        /// <param name="culture">Информация о культуре</param>
        /// <returns>Возвращает объект, конвертированный в тип результата, созданного конвертером или null.</returns> 
        public object ConvertValue(string value, CultureInfo culture = null)
		{
			// Dates are always computed through SlidingDateCalculator, so the value may also be a
			// sliding date expression.
			if (OutputType == typeof(DateTime) || OutputType == typeof(DateTime?))
			{
				// Null, empty or whitespace-only text gives null for DateTime? but throws for
				// DateTime.
				if (string.IsNullOrEmpty(value?.Trim()))
				{
					if (OutputType != typeof(DateTime?))
					{
						throw new ArgumentNullException(nameof(value));
					}

					return null;
				}

				var res = MiroLin.BL.SlidingDate.SlidingDateCalculator.CalculateDate(value);
				// DateTime.MinValue and MIN_SQL_DATE are both treated as "no date" and give null,
				// even for a non-nullable output type.
				return (res != DateTime.MinValue && res != MiroLin.BL.SlidingDate.SlidingDateCalculator.MIN_SQL_DATE) ? res : (DateTime?)null;
			}

			// -- decimal? CultureInfo
			if (OutputType == typeof(decimal) || OutputType == typeof(decimal?))
			{
				// Both the non-nullable and nullable numeric types are matched here.
				return ToDecimal(value, culture);
			}

			// -- int? CultureInfo
			if (OutputType == typeof(int) || OutputType == typeof(int?))
			{
				return ToInt32(value, culture);
			}

			// -- long? CultureInfo
			if (OutputType == typeof(long) || OutputType == typeof(long?))
			{
				return ToInt64(value, culture);
			}

			// -- short? CultureInfo
			if (OutputType == typeof(short) || OutputType == typeof(short?))
			{
				return ToShort(value, culture);
			}

			// -- byte? CultureInfo
			if (OutputType == typeof(byte) || OutputType == typeof(byte?))
			{
				return ToByte(value, culture);
			}

			// -- boolean?
			if (OutputType == typeof(bool) || OutputType == typeof(bool?))
			{
				return ToBoolean(value);
			}

			// -- guid?
			if (OutputType == typeof(System.Guid) || OutputType == typeof(System.Guid?))
			{
				return ToGuid(value);
			}

			// An enum output type is matched only after all the explicit types above.
			var enumType = Nullable.GetUnderlyingType(OutputType) ?? OutputType;
			if (enumType.IsEnum)
			{
				return ToEnum(value, enumType);
			}

			// Any type not handled above gets the original string back without conversion.
			return value;
		}
	}
}
