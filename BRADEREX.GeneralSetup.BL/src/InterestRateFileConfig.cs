/*
 * Supplies one calculated view column for interest rates: the average of borrower and lender,
 * rounded to InterestRate.SCALE decimals and rendered as an invariant-culture string. The
 * constructor builds this column. AllConfigs and the custom display settings are then built from
 * it on first access and cached. Average6 must therefore be set before either of them is read.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class InterestRateFileConfig: BaseCalcFieldsConfig<InterestRate, long, object>
	{

		#region Properties
		public IEntityViewColumnConfig Average6 { get; private set; }
		private IEnumerable<IEntityViewColumnConfig> _allConfigs = null;

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				_allConfigs = _allConfigs ?? new List<IEntityViewColumnConfig>
					{
						this.Average6,
					};

				return _allConfigs;
			}
		}

		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties = null;

		/// <see cref="IBaseCalcFieldsConfig"/>
		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// Keyed by the Average6 column's property path, so its cells get the average-rate CSS
			// settings.
			_customCssForCalcProperties = _customCssForCalcProperties ?? new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
			{
				[this.Average6.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.AverageRateCssSettings,
			};

			return _customCssForCalcProperties;
		}
		#endregion

		public InterestRateFileConfig()
		{
			this.InitFields();
		}

		/// <summary>
		/// The order of the two expressions sets the parameter order: p[0] is Borrower and p[1] is
		/// Lender. For example, 1.25 and 1.5 give 1.375000.
		/// </summary>
		private void InitFields()
		{
			// /////////////////////////////////////////////////////////////////////////
			// Calculated fields / we could use any (non-deleted) property as parameter
			// /////////////////////////////////////////////////////////////////////////
			Average6 = EntityViewParametersExtensions.GetNewCalcColumn<InterestRate, long>(new Expression<Func<InterestRate, object>>[] { entity => entity.Borrower, entity => entity.Lender }
				, (p, _) => decimal.Round(((decimal)p[0] + (decimal)p[1]) / 2, InterestRate.SCALE, MidpointRounding.AwayFromZero).ToStringInvariant(), nameof(Average6), SR.Average);
		}

	}
}
