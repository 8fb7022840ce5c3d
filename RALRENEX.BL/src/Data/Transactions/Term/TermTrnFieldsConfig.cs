/*
 * Configures calculated view settings shared by all term transactions: one InterestRate column and
 * a custom cell class for the transaction amount and the maturity amount. The constructor builds
 * the column. The display settings dictionary and the column list are each built on first request,
 * then cached in a field and returned again on later calls.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.Term
{
	public abstract class TermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment> : BaseCalcFieldsConfig<TTrn, long, object>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
	{
		/// <summary>
		/// Built on the first call to GetCustomDisplaySettingsForCalcProperties and reused after
		/// that. Both entries share one settings object, so changing its CellClass affects both
		/// columns.
		/// </summary>
		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

		public IEntityViewColumnConfig InterestRate { get; private set; }


		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties(
			)
		{
			if (_customCssForCalcProperties == null)
			{
				var customSettings = new EntityViewColumnCustomDisplaySettings { CellClass = "ellipsed-amount" };
				_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
				{
					{new PropertyPathInfo(typeof(TTrn), "Properties.TrnAmount"), customSettings},
					{new PropertyPathInfo(typeof(TTrn), "Schedule.MaturityAmount"), customSettings}
				};
			}

			return _customCssForCalcProperties;
		}


		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			// Built on first read, the list holds only InterestRate, which the constructor sets
			// through InitFields.
			get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { InterestRate }); }
		}


		protected TermTrnFieldsConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			// The column reads the rate type, the fixed rate and the variable rate code, in that
			// order. When the type is Fixed, it shows the fixed rate with six decimals in the
			// current culture; for example, 3.5 shows as 3.500000 with that culture's decimal
			// separator. For any other type it shows the variable rate code. The column is 120
			// wide and typed as string.
			InterestRate =
				new Expression<System.Func<TTrn, object>>[]
				{
					e => e.Interests.Rates.RateType,
					e => e.Interests.Rates.FixedRate,
					e => e.Interests.Rates.VarRate.Code
				}.GetNewCalcColumn<TTrn, long>(
					(p, __) =>
						(RateType)p[0] == RateType.Fixed
							? ((decimal)p[1]).ToString("F" + 6.ToStringInvariant(), Cult.Cur())
							: (string)p[2],
					nameof(InterestRate), SR.InterestRate, width: 120, propertyType: typeof(string));
		}
	}
}
