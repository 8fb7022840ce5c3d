/*
 * Builds the calculated, string-valued display columns for a financial line schedule. Five columns
 * take one stored decimal amount and render it with the number of decimals of the schedule's
 * currency. Two columns, ActualAmount and Discrepancy, compute their values from the schedule's
 * cash flows. Those cash flows are loaded by the shared LoadCashFlows pre-fill action into the
 * FinLineScheduleCalcFieldData that each value function receives. Every column reads its inputs by
 * position from the sub-property array, with Id first and Ccy second.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using RALRENEX.BL.Data.FinLines;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.BL.Schedule
{
	public class FinLineScheduleFieldsConfig<TSchedule, TFinLine> : BaseCalcFieldsConfig<TSchedule, long, FinLineScheduleCalcFieldData>
		where TSchedule : FinLineSchedule<TFinLine>, new()
		where TFinLine : BaseFinancialLine<TFinLine, TSchedule>, new()
	{
		public virtual IEntityViewColumnConfig FormattedOneTimeAmount { get; set; }
		public virtual IEntityViewColumnConfig FormattedPeriodicAmount { get; set; }
		public virtual IEntityViewColumnConfig FormattedAuthorizationAmount { get; set; }
		public virtual IEntityViewColumnConfig FormattedUtilizationAmount { get; set; }
		public virtual IEntityViewColumnConfig FormattedNonUtilizationAmount { get; set; }
		public virtual IEntityViewColumnConfig ActualAmount { get; set; }
		public virtual IEntityViewColumnConfig Discrepancy { get; set; }

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
		{
			FormattedOneTimeAmount, FormattedPeriodicAmount, FormattedAuthorizationAmount,
			FormattedUtilizationAmount, FormattedNonUtilizationAmount, ActualAmount, Discrepancy
		});


		IEnumerable<IEntityViewColumnConfig> _allConfigs;
		IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

		public FinLineScheduleFieldsConfig()
		{
			// Each column takes a different amount, and its property name must stay unique,
			// because it becomes the dictionary key in GetCustomDisplaySettingsForCalcProperties.
			FormattedOneTimeAmount = GetFormattedDecimalField(e => e.OneTimeAmount, "FormattedOneTimeAmount", SR.OneTimeAmount);
			FormattedPeriodicAmount = GetFormattedDecimalField(e => e.PeriodicAmount, "FormattedPeriodicAmount", SR.PeriodicAmount);
			FormattedAuthorizationAmount = GetFormattedDecimalField(e => e.AuthorizationAmount, "FormattedAuthorizationAmount", SR.PercentOfAuthorization);
			FormattedUtilizationAmount = GetFormattedDecimalField(e => e.UtilizationAmount, "FormattedUtilizationAmount", SR.PercentOfUtilization);
			FormattedNonUtilizationAmount = GetFormattedDecimalField(e => e.NonUtilizationAmount, "FormattedNonUtilizationAmount", SR.PercentOfNonUtilization);

			ActualAmount = GetActualAmount();
			Discrepancy = GetDiscrepancy();
		}

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// The result is built on the first call and cached, so configs replaced after that are
			// not reflected. The cast requires every column's Column to be an
			// EntityProjectionSettingParameter. ToDictionary throws if two columns resolve to the
			// same property path. Every column gets the formatted-decimal CSS.
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = AllConfigs.ToDictionary(
				c => ((EntityProjectionSettingParameter)c.Column).GetPropertyPathInfo(),
				_ => EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings));
		}

		private IEntityViewColumnConfig GetFormattedDecimalField(System.Linq.Expressions.Expression<Func<TSchedule, object>> propertyExpr, string propertyName, string caption)
		{
			// The order of the sub-properties fixes the indexes read below: Id at 0, Ccy at 1 and
			// the chosen amount at 2.
			return CalculatedColumnConfig<TSchedule, long, FinLineScheduleCalcFieldData>.Create(
				new[]
				{
					new SubPropertyConfig<TSchedule>(entity => entity.Id, autoFetch: false), // required to pass 'scheduleId' in calculation method
					new SubPropertyConfig<TSchedule>(entity => entity.Ccy, autoFetch: false), // required for decimals to format
					new SubPropertyConfig<TSchedule>(propertyExpr, autoFetch: false)
				},
				(p, _) =>
				{
					// A boxed decimal of 1234.5 with DecimalsNumber 2 is rendered with two
					// decimals in the user's culture. A non-decimal value at index 2 makes the
					// cast throw.
					var ccy = (Currency)p[1];
					return UserCultureLocalizationHelper.GetDecimalString(((decimal)p[2]), ccy.DecimalsNumber);
				},
				propertyName,
				caption,
				typeof(string));
		}

		private IEntityViewColumnConfig GetActualAmount()
		{
			return CalculatedColumnConfig<TSchedule, long, FinLineScheduleCalcFieldData>.Create(
				new[]
				{
					new SubPropertyConfig<TSchedule>(entity => entity.Id, autoFetch: false), // scheduleId
					new SubPropertyConfig<TSchedule>(entity => entity.Ccy, autoFetch: false) // used for decimals formatting
				},
				(p, data) =>
				{
					// data.GetActualAmount depends on data.CashFlows, which the LoadCashFlows
					// pre-fill action sets before values are computed.
					var scheduleId = (long)p[0];
					var ccy = (Currency)p[1];
					return UserCultureLocalizationHelper.GetDecimalString(data.GetActualAmount(scheduleId), ccy.DecimalsNumber);
				},
				"ActualAmount",
				SR.ActualAmount,
				typeof(string))
			.SetPreFillAction(LoadCashFlows);
		}

		private IEntityViewColumnConfig GetDiscrepancy()
		{
			return CalculatedColumnConfig<TSchedule, long, FinLineScheduleCalcFieldData>.Create(
				new[]
				{
					new SubPropertyConfig<TSchedule>(entity => entity.Id, autoFetch: false), // scheduleId
					new SubPropertyConfig<TSchedule>(entity => entity.Ccy, autoFetch: false), // used for decimals formatting
					new SubPropertyConfig<TSchedule>(entity => entity.OneTimeAmount, autoFetch: false),
					new SubPropertyConfig<TSchedule>(entity => entity.PeriodicAmount, autoFetch: false),
					new SubPropertyConfig<TSchedule>(entity => entity.AuthorizationAmount, autoFetch: false),
					new SubPropertyConfig<TSchedule>(entity => entity.UtilizationAmount, autoFetch: false),
					new SubPropertyConfig<TSchedule>(entity => entity.NonUtilizationAmount, autoFetch: false)
				},
				(p, data) =>
				{
					var scheduleId = (long)p[0];
					var ccy = (Currency)p[1];

					// Skip(2) drops Id and Ccy. Only five values follow, so Take(6) yields five,
					// in this order: OneTimeAmount, PeriodicAmount, AuthorizationAmount,
					// UtilizationAmount and NonUtilizationAmount. GetDiscrepancy receives them in
					// that order, and a non-decimal value makes Cast throw.
					var amounts = p
						.Skip(2)
						.Take(6)
						.Cast<decimal>()
						.ToArray();

					return UserCultureLocalizationHelper.GetDecimalString(data.GetDiscrepancy(scheduleId, amounts), ccy.DecimalsNumber);
				},
				"Discrepancy",
				MiroLin.Tech.BL.SR.Discrepancy,
				typeof(string))
			.SetPreFillAction(LoadCashFlows);
		}

		void LoadCashFlows(FinLineScheduleCalcFieldData data, IReadOnlyCollection<object[]> fieldValues, IDictionary<string, string> entityParams)
		{
			// execute once per calc command
			ExecOncePerFlag((byte)PreFillActionFlags.CASHFLOWS_LOADED,
				data,
				() =>
				{
					// f[0] is the schedule Id, because both columns that use this action list Id
					// as their first sub-property.
					var scheduleIds = fieldValues.Select(f => (long)f[0]);

					// A single query fetches the cash flows for all requested schedules. It maps
					// each schedule Id to (isDebit, status, amount) tuples, which GetActualAmount
					// and GetDiscrepancy read by scheduleId.
					data.CashFlows = IocContainer.Get<IRepository<TSchedule, long>>().Queryable
						.Where(x => scheduleIds.Contains(x.Id))
						.ToDictionary(k => k.Id, v => v.CashFlows.Select(c => (isDebit: c.IsDebit, status: c.Status, amount: c.TrnAmount)));
				});
		}

		[Flags]
		private enum PreFillActionFlags : byte
		{
			/// <summary>
			/// The value is cast to byte for ExecOncePerFlag. Any new member needs its own distinct
			/// bit value.
			/// </summary>
			CASHFLOWS_LOADED = 1,
		}
	}
}
