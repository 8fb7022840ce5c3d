/*
 * Builds two calculated display columns for a cash grid filter that turn the stored FromDate and
 * ToDate values into text. Each column reads one source property and passes it to
 * GetSlidingDateText. That method first tries sliding-date text in the user's short date format
 * and otherwise formats the value as a plain date. The constructor fills both column properties
 * before AllConfigs can be read, so the cached list holds the built columns.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
	public class CashGridFilterFileConfig : BaseCalcFieldsConfig<CashGridFilter, long, object>
	{
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
		#region Columns
		public IEntityViewColumnConfig FromDateSliding { get; private set; }
		public IEntityViewColumnConfig ToDateSliding { get; private set; }
		#endregion

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				// The list is built on the first read and reused afterwards, so reassigning a
				// column property later does not change what AllConfigs returns.
				return _allConfigs ??
					(_allConfigs = new List<IEntityViewColumnConfig>
					{
						FromDateSliding,
						ToDateSliding
					});
			}
		}

		public CashGridFilterFileConfig()
		{
			InitFields();
		}

		#region Private Logic

		private void InitFields()
		{
			// paramValues[0] is the value of the single source expression; if it is not a string,
			// the cast gives null and the column shows empty text.
			FromDateSliding =
				EntityViewParametersExtensions.GetNewCalcColumn<CashGridFilter, long>(new System.Linq.Expressions.Expression<Func<CashGridFilter, object>>[]
				{
					entity => entity.FromDate
				}, (paramValues, _) => GetSlidingDateText(paramValues[0] as string), "FromDateSliding", SR.FromDate,
				null, new int[1], null, null, 0, false, false, 0, null);

			ToDateSliding =
				EntityViewParametersExtensions.GetNewCalcColumn<CashGridFilter, long>(new System.Linq.Expressions.Expression<Func<CashGridFilter, object>>[]
				{
					entity => entity.ToDate
				}, (paramValues, _) => GetSlidingDateText(paramValues[0] as string), "ToDateSliding", SR.ToDate,
				null, new int[1], null, null, 0, false, false, 0, null);
		}

		private static string GetSlidingDateText(string date)
		{
			if (string.IsNullOrEmpty(date))
			{
				return string.Empty;
			}

			// Sliding-date text is tried first; a blank result means the value is not a sliding
			// date.
			var res = SlidingDateCalculator.ConvertToText(
				date, UserCultureLocalizationHelper.ShortDateFormat);

			if (string.IsNullOrWhiteSpace(res))
			{
				// The fallback parses the value as a DateTime and formats it with the same short
				// date format, so both paths give text in one style.
				res = ((DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(date, null)).ToString(UserCultureLocalizationHelper.ShortDateFormat);
			}

			return res;
		}

		#endregion
	}
}
