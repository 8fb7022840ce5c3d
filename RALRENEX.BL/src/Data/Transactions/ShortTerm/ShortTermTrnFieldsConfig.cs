/*
 * Configures calculated view columns for short-term transaction entities: one interest-rate column
 * derived from three rate fields, plus shared ellipsis cell styling for the transaction amount and
 * maturity amount paths. The constructor builds the column. The column list and the style map are
 * each created on first access and then cached.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin.Tools;
using RALRENEX.BL.Schedule;


namespace RALRENEX.BL.Data.Transactions.ShortTerm {
	public abstract class ShortTermTrnFieldsConfig<T, TSchedule, TTax, TFee, TPenalty> : BaseCalcFieldsConfig<T, long, TrnFieldData>
		where T : ShortTermTransaction<T, TSchedule, TTax, TFee, TPenalty>
		where TSchedule : PaymentScheduleBase<TSchedule, T>
		where TTax : TaxBase<T>
		where TFee : FlatFeeBase<T>
		where TPenalty : PenaltyBase<T> {

		public IEntityViewColumnConfig InterestRate { get; private set; }

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties() {
			// Built once on first call; both paths share the same settings instance.
			if (_customCssForCalcProperties == null) {
				var customStyle = new EntityViewColumnCustomDisplaySettings() {
					CellClass = "ellipsed-amount"
				};

				_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> {
					{ new PropertyPathInfo(typeof (T), "Properties.TrnAmount"), customStyle},
					{ new PropertyPathInfo(typeof (T), "Schedule.MaturityAmount"), customStyle},
				};
			}
			return _customCssForCalcProperties;
		}

		IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

		/// <summary>
		/// The list captures InterestRate when first read; the constructor has already assigned it
		/// by then.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs { get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> {
					InterestRate
				}); } }
		IEnumerable<IEntityViewColumnConfig> _allConfigs;

		protected ShortTermTrnFieldsConfig() {
			InitFields();
		}

		void InitFields() {
			// The values in p follow the expression order. For a Fixed rate type, the column shows
			// FixedRate formatted with the "F" plus 6 precision format in the Cult.Cur() culture.
			// For any other rate type, it shows the variable rate's Code.
			var x = new Expression<Func<T, object>>[]
				{
					entity => (entity.Interests.Rates.RateType),
					entity => (entity.Interests.Rates.FixedRate),
					entity => (entity.Interests.Rates.VarRate.Code)
				}.GetNewCalcColumn<T, long>((p, _) => (RateType)p[0] == RateType.Fixed ? ((decimal)p[1]).ToString("F" + StringExtentions.ToStringInvariant((byte)6), Cult.Cur()) : (string)p[2],
					"InterestRate", SR.InterestRate, null, null, null, null, 0, false, false, 0, typeof(string));

			InterestRate = x;
		}
	}
}
