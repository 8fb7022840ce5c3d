using System;
using System.Globalization;
using System.Reflection;
using NHibernate.Validator.Engine;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using LocalizationHelper = MiroLin.BL.Localization.LocalizationHelper;

namespace MiroLin.BL.Validation
{
	/// <summary> Осуществляет установку/получение локализованных сообщений. </summary>
	public static class ValidationMessageHelper
	{
		/// <summary>
		/// Prefix length: the hex culture id with leading zeros removed, right-padded with '_' to 9
		/// characters. For example, id 0x419 gives "419______".
		/// </summary>
		private const int PREFIX_LENGTH = 9;

		/// <summary>
		/// The result is longer than 9 characters if the hex id has more than 9 digits, and
		/// GetMessageWoPrefix would then strip the wrong part.
		/// </summary>
		private static string GetLangPrefix(this IRuleArgs a, LocalCultureEnum cultureId)
		{
			return cultureId.ToString("X").TrimStartChar('0').PadRight(PREFIX_LENGTH, '_');
		}

		/// <summary> Установить Message без префикса языка. </summary>
		public static void SetRuleArgsMessageWoLangId(this IRuleArgs attr)
		{
			if (attr == null)
			{
				throw new ArgumentNullException(nameof(attr));
			}

			attr.Message = attr.GetMessage();
		}

		/// <summary> Установить Message с префиксом языка. </summary>
		public static void SetRuleArgsMessage(this IRuleArgs attr, LocalCultureEnum localCultureId)
		{
			if (attr == null)
			{
				throw new ArgumentNullException(nameof(attr));
			}

			string srcMsgWoPrefix = GetMessageWoPrefix(attr.Message); //текущее сообщение (возможно с префиксом языка)
			string srvLangPrefix = attr.GetLangPrefix(localCultureId);
			attr.Message = srvLangPrefix + srcMsgWoPrefix;
		}

		/// <summary> Получить сообщение без префикса языка. </summary>
		public static string GetMessageWoPrefix(string msg)
		{
			// Strips exactly PREFIX_LENGTH characters, and only when a valid hex prefix is found.
			return GetMessageLangId(msg) != null ? msg.Substring(PREFIX_LENGTH) : msg;
		}

		/// <summary> Получить сообщение без префикса языка. </summary>
		public static string GetMessage(this IRuleArgs attr)
		{
			if (attr == null)
			{
				throw new ArgumentNullException(nameof(attr));
			}

			return GetMessageWoPrefix(attr.Message);
		}

		private static string GetMessageLangId(string msg)
		{
			// A prefix is recognized only when the first 9 characters contain '_' and the text
			// before the first '_' parses as hex. A message that happens to start like this will
			// also lose 9 characters.
			string[] prefix = (msg ?? string.Empty).Length >= PREFIX_LENGTH ? msg.Substring(0, PREFIX_LENGTH).Split('_') : null;
			return prefix != null && prefix.Length >= 2 && int.TryParse(prefix[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _)
				? prefix[0]
				: null;
		}

		private static void ResetMessage(this IRuleArgs attr)
		{
			var oldMsg = attr.Message;
			// Setting Message to null lets the rule fall back to its own default text; if that
			// comes back empty, the old text is restored.
			attr.Message = null;
			attr.Message = string.IsNullOrEmpty(attr.Message) ? oldMsg : attr.Message;
		}

		/// <summary> Возвращает true, если локальные культуры одинаковые </summary>
		public static bool IsTheSameLocalCulture(this IRuleArgs attr, LocalCultureEnum localCultureId)
		{
			if (attr == null)
			{
				throw new ArgumentNullException(nameof(attr));
			}

			var srcLangId = GetMessageLangId(attr.Message);
			// Compared against the trimmed hex id. A message with no prefix gives null and never
			// matches, so it always gets re-prefixed.
			string scrLocalCultureId = localCultureId.ToString("X").TrimStart('0');
			if (string.CompareOrdinal(srcLangId, scrLocalCultureId) == 0)
			{
				return true;
			}

			attr.ResetMessage();
			attr.SetRuleArgsMessage(localCultureId);
			return false;
		}

		/// <summary>
		/// Получить человекопонятный текст ошибки формата: «в реквизите Договор материала (код): несоответствие условий договора и материала по ставке НДС».
		/// </summary>
		/// <param name="vr">Ошибка валидации</param>
		/// <returns> Сообщение получить. </returns>
		public static LocalizationHelper.CalculatedLocalizedString GetErrorMessage(this IValidationResult vr)
		{
			// Without a property name, only the message is shown, without the "in field" wording.
			if (string.IsNullOrEmpty(vr?.PropertyName))
			{
				return new LocalizationHelper.CalculatedLocalizedString().AddSimpleStringParam(vr?.Message ?? string.Empty);
			}

			//Сообщение ошибки формата «в реквизите ''{реквизит 1} ({реквизит 2})'': {сообщение об ошибке}»

			try
			{
				string valueString = GetPropertyValueString(vr);
				var valType = vr.CheckedValue?.GetType();
				if (string.IsNullOrEmpty(valueString))
				{
					var msgWoValue = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}: {2}.")
						.AddSRStringParam(typeof(SR), "ErrorIn");
					if (valType == null)
					{
						msgWoValue.AddSimpleStringParam(vr.PropertyName);
					}
					else
					{
						msgWoValue.AddPropertyCaptionParam(valType, vr.PropertyName, false);
					}

					// The trailing dot is trimmed because the format adds one. A null Message
					// throws here and falls through to the catch.
					msgWoValue.AddSimpleStringParam(vr.Message.TrimEndChar('.'));
					return msgWoValue;
				}

				var msgWithValue = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1} {2}: {3}.")
					.AddSRStringParam(typeof(SR), "ErrorIn");
				if (valType == null)
				{
					msgWithValue.AddSimpleStringParam(vr.PropertyName);
				}
				else
				{
					msgWithValue.AddPropertyCaptionParam(valType, vr.PropertyName, false);
				}

				msgWithValue
					.AddSimpleStringParam(valueString)
					.AddSimpleStringParam(vr.Message.TrimEndChar('.'));
				return msgWithValue;
			}
			catch //страховка: выводится имя свойства без локализации
			{
				return new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}: {2}.")
					.AddSRStringParam(typeof(SR), "ErrorIn")
					.AddSimpleStringParam(vr.PropertyName)
					.AddSimpleStringParam(vr.Message?.TrimEndChar('.'));
			}
		}

		/// <summary> Получить человекопонятный текст ошибки формата: «N:в реквизите Договор материала (код): несоответствие условий договора и материала по ставке НДС». </summary>
		/// <param name="vr">Ошибка валидации</param>
		/// <param name="errNbr">Номер ошибки валидации в списке найденных.</param>
		/// <returns> Сообщение получить. </returns>
		public static string GetErrorMessage(this IValidationResult vr, int errNbr)
		{
			if (string.IsNullOrEmpty(vr?.PropertyName))
			{
				return vr?.Message ?? string.Empty;
			}

			//Сообщение ошибки формата «N:в реквизите ''{реквизит 1} ({реквизит 2})'': {сообщение об ошибке}»

			try
			{
				string valueString = GetPropertyValueString(vr);
				var valType = vr.CheckedValue?.GetType();
				return string.IsNullOrEmpty(valueString)
					? string.Format(
						Cult.Inv(),
						SR.ErrorNbrIn + " " + "{1}: {2}.", //"{0}:в реквизите '{1}': {2}."
						errNbr.ToStringInvariant(),
						valType == null ? vr.PropertyName : LocalizationHelper.GetPropertyCaption(valType, vr.PropertyName),
						vr.Message.TrimEndChar('.'))
					: string.Format(
						Cult.Inv(),
						SR.ErrorNbrIn + " " + "{1} {2}: {3}.", //"{0}:в реквизите '{1} ({2})': {3}."
						errNbr.ToStringInvariant(),
						valType == null ? vr.PropertyName : LocalizationHelper.GetPropertyCaption(valType, vr.PropertyName),
						valueString,
						vr.Message.TrimEndChar('.'));
			}
			catch //страховка: выводится имя свойства без локализации
			{
				return string.Format(
					Cult.Inv(),
					SR.ErrorNbrIn + " " + "{1}: {2}.", //"{0}:в реквизите '{1}': {2}."
					errNbr.ToStringInvariant(),
					vr.PropertyName,
					vr.Message?.TrimEndChar('.'));
			}
		}

		private static string GetPropertyValueString(IValidationResult vr)
		{
			static string EntToString(IEntity ent)
			{
				if (ent == null)
				{
					return string.Empty;
				}

				// A Code property of type string is the preferred display value; for an extender
				// without one, the Code of its Master is used.
				PropertyInfo pi = ent.GetType().GetProperty("Code", typeof(string));
				if (pi != null)
				{
					if (pi.GetValue(ent) is string code && !string.IsNullOrEmpty(code))
					{
						return code;
					}
				}
				else
				{
					if (ent is IEntityExtender formExt)
					{
						pi = formExt.Master.GetType().GetProperty("Code", typeof(string));
						if (pi != null)
						{
							if (pi.GetValue(formExt.Master) is string code && !string.IsNullOrEmpty(code))
							{
								return code;
							}
						}
					}
				}

				// A string Id is shown as is, other Ids as "Id = '…'"; new entities show nothing.
				return !ent.IsNewEntity() ? ent.Id as string ?? $"Id = '{ent.Id}'" : string.Empty;
			}

			// The property is looked up on the checked object's runtime type; a property with that
			// name missing there yields an empty string.
			PropertyInfo pi1 = vr.CheckedValue?.GetType().GetProperty(vr.PropertyName);

			if (pi1?.PropertyType is var fieldType && fieldType != null)
			{
				if (typeof(IEntity).IsAssignableFrom(fieldType))
				{
					return EntToString(pi1.GetValue(vr.CheckedValue, null) as IEntity);
				}

				if (fieldType.IsPrimitive //тип или свойство простое, но может быть nullable
					|| fieldType.GetMethod("ToString", Type.EmptyTypes).DeclaringType != (fieldType.IsValueType ? typeof(ValueType) : typeof(object))) //есть свой ToString
				{
					var val = pi1.GetValue(vr.CheckedValue, null);
					return val?.ToString() ?? string.Empty;
				}
			}

			return string.Empty;
		}
	}
}
