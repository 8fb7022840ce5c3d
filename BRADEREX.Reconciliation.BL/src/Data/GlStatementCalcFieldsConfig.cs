/*
 * Builds six calculated grid columns for general-ledger statements: formatted transaction and
 * counter-value amounts, the same two amounts signed by direction, a direction symbol, and an
 * origin description. The constructor fills every column property through InitFields. AllConfigs
 * and the display-settings dictionary are both built on first access and then cached. The two
 * formatted amount columns carry Excel actions that, on export, replace the formatted text with
 * the raw hidden amount, a currency id column and the direction column. A single direction
 * converter from the IoC container is shared by the formatted columns and by the direction
 * column's symbol and filter.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementCalcFieldsConfig<TStatement> : BaseCalcFieldsConfig<TStatement, long, object>
		where TStatement : GlStatement
	{
		#region Properties

		public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }

		public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }

		public IEntityViewColumnConfig TrnAmountAccordingDirection { get; private set; }

		public IEntityViewColumnConfig CntrvAmountAccordingDirection { get; private set; }

		public IEntityViewColumnConfig TrnDirection { get; private set; }

		public IEntityViewColumnConfig Origin { get; private set; }

		#endregion

		#region BaseCalcFieldsConfig

		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		/// <summary>
		/// The list captures the property values at the moment it is first read and then keeps
		/// them, so it must not be read before InitFields has run.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
																	{
																		TrnAmountFormatted,
																		CntrvAmountFormatted,
																		TrnAmountAccordingDirection,
																		CntrvAmountAccordingDirection,
																		TrnDirection,
																		Origin
																	});

		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
		/// <summary>
		/// Custom display description metadata settings for calculated columns.
		/// </summary>
		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// Only the four amount columns get display settings, keyed by each column's property
			// path: the formatted ones use FormattedDecimalCssSettings, and the signed ones use
			// DecimalCssSettings. TrnDirection and Origin have no entry.
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
			{
				[TrnAmountFormatted.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
				[CntrvAmountFormatted.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
				[TrnAmountAccordingDirection.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings,
				[CntrvAmountAccordingDirection.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings
			});
		}

		#endregion

		public GlStatementCalcFieldsConfig()
		{
			// Runs in the constructor so that every column property is set before AllConfigs or
			// the display settings are first read and cached.
			InitFields();
		}

		private void InitFields()
		{
			Origin = CalculatedColumnConfig<GlStatement, long, GlStatementCalcFieldsConfig<GlStatement>>.Create(
				subPropertyConfigs: new[]
				{
					new SubPropertyConfig<GlStatement>(entity => entity.Origin.Id, autoFetch: true)
				},
				calculationFunc: (p, _) =>
				{
					// Unboxing to byte throws unless the auto-fetched origin id arrives boxed as a
					// byte.
					return new GlStatementOrigin((byte)p[0]).Description;
				},
				propertyName: nameof(Origin),
				caption: SR.Origin,
				dataType: typeof(string))
				.SetIsSortable();

			// This one converter instance is captured by the closures of both formatted columns
			// and of TrnDirection.
			var converter = IocContainer.Get<IReconciliationDirectionConverter>();

			TrnAmountFormatted = ((CalculatedColumnConfig<GlStatement, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<GlStatement, long>(
					entity => entity.TrnAmount,
					entity => entity.IsDebit,
					entity => entity.TrnCurrency,
					propertyName: nameof(TrnAmountFormatted),
					caption: SR.TrnAmount,
					directionConverter: converter))
				.SetIsSortable()
				.SetExcelAction((config, parameters, curCalcColumn) =>
				{
					var typedConfig = (GlStatementCalcFieldsConfig<TStatement>)config;
					// The formatted text itself is kept out of the sheet; the columns added below
					// take its place at the same Order.
					curCalcColumn.XLExclude = true;
					// Reuses the direction column if the current view already has one with the
					// exact same property path; otherwise it falls back to this config's own
					// TrnDirection column.
					var direction = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.InvariantCulture));

					direction = direction ?? typedConfig.TrnDirection.Column;

					// The raw amount is added hidden with no aggregate of its own, then takes the
					// formatted column's order, aggregate and caption so that it stands in for it.
					var column = parameters.AddColumn<GlStatement, long>(entity => entity.TrnAmount, aggregateFunction: AggregateFunction.None, hidden: true);
					column.Order = curCalcColumn.Order;
					column.Aggregate = curCalcColumn.Aggregate;
					column.Caption = curCalcColumn.Caption;

					var propPathInfo = PropertyPathInfo.New<GlStatement>(entity => entity.TrnCurrency.DecimalsNumber);
					// Points Excel at the transaction currency's DecimalsNumber, so each row's
					// amount is shown with its own currency's decimals.
					column.XLDecsNumPropPath = propPathInfo.PropertyPathWithRoot;

					parameters.AddColumn<GlStatement, long>(entity => entity.TrnCurrency.Id, aggregateFunction: AggregateFunction.None, hidden: true).Order = curCalcColumn.Order;

					parameters.AddCalcColumnForExcel<GlStatementCalcFieldsConfig<TStatement>>(direction, curCalcColumn.Order);
				}
			);

			// Same construction as TrnAmountFormatted, but it reads Amount and the currency
			// reached through Account.Master instead of the transaction amount and currency.
			CntrvAmountFormatted = ((CalculatedColumnConfig<GlStatement, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<GlStatement, long>(
					entity => entity.Amount,
					entity => entity.IsDebit,
					entity => entity.Account.Master.Currency,
					propertyName: nameof(CntrvAmountFormatted),
					caption: SR.Amount,
					directionConverter: converter))
				.SetIsSortable()
				.SetExcelAction((calcConfig, parameters, curCalcColumn) =>
				{
					// The export steps mirror the transaction amount action; only the amount path
					// and the currency paths differ.
					var typedConfig = (GlStatementCalcFieldsConfig<TStatement>)calcConfig;
					curCalcColumn.XLExclude = true;
					var direction = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.InvariantCulture));

					direction = direction ?? typedConfig.TrnDirection.Column;

					var column = parameters.AddColumn<GlStatement, long>(entity => entity.Amount, aggregateFunction: AggregateFunction.None, hidden: true);
					column.Order = curCalcColumn.Order;
					column.Aggregate = curCalcColumn.Aggregate;
					column.Caption = curCalcColumn.Caption;

					var propPathInfo = PropertyPathInfo.New<GlStatement>(entity => entity.Account.Master.Currency.DecimalsNumber);
					column.XLDecsNumPropPath = propPathInfo.PropertyPathWithRoot;

					parameters.AddColumn<GlStatement, long>(entity => entity.Account.Master.Currency.Id, aggregateFunction: AggregateFunction.None, hidden: true).Order = curCalcColumn.Order;

					parameters.AddCalcColumnForExcel<GlStatementCalcFieldsConfig<TStatement>>(direction, curCalcColumn.Order);
				}
			);

			// The values in p follow the order of subPropertyConfigs, so p[0] is the amount and
			// p[1] is IsDebit; the amount must arrive boxed as a decimal for the cast to succeed.
			TrnAmountAccordingDirection = CalculatedColumnConfig<GlStatement, long, GlStatementCalcFieldsConfig<GlStatement>>.Create(
				subPropertyConfigs: new[]
				{
					new SubPropertyConfig<GlStatement>(entity => entity.TrnAmount, autoFetch: false),
					new SubPropertyConfig<GlStatement>(entity => entity.IsDebit, autoFetch: false),
				},
				calculationFunc: (p, _) =>
				{
					return EntityViewParamsExtensions.AmountAccordingToDirection((decimal)p[0], (bool)p[1]);
				},
				propertyName: nameof(TrnAmountAccordingDirection),
				caption: SR.TrnAmountAccordingDirection,
				dataType: typeof(decimal))
				.SetIsSortable();

			// Same signing as TrnAmountAccordingDirection, applied to the counter-value Amount.
			CntrvAmountAccordingDirection = CalculatedColumnConfig<GlStatement, long, GlStatementCalcFieldsConfig<GlStatement>>.Create(
				subPropertyConfigs: new[]
				{
					new SubPropertyConfig<GlStatement>(entity => entity.Amount, autoFetch: false),
					new SubPropertyConfig<GlStatement>(entity => entity.IsDebit, autoFetch: false),
				},
				calculationFunc: (p, _) =>
				{
					return EntityViewParamsExtensions.AmountAccordingToDirection((decimal)p[0], (bool)p[1]);
				},
				propertyName: nameof(CntrvAmountAccordingDirection),
				caption: SR.CntrvAmountAccordingDirection,
				dataType: typeof(decimal))
				.SetIsSortable();

			// Shows the converter's symbol for IsDebit. The filter string offers two choices,
			// caption:value separated by a semicolon: the "is true" caption maps to the expense
			// symbol, and the "is false" caption maps to the income symbol.
			TrnDirection = CalculatedColumnConfig<GlStatement, long, GlStatementCalcFieldsConfig<GlStatement>>.Create(
				subPropertyConfigs: new[]
				{
					new SubPropertyConfig<GlStatement>(entity => entity.IsDebit, autoFetch: true),
				},
				calculationFunc: (p, _) =>
				{
					return converter.BoolToSymbol((bool)p[0]);
				},
				propertyName: nameof(TrnDirection),
				caption: SR.Direction,
				dataType: typeof(string),
				filters: $"{MiroLin.Tech.BL.SR.GridFilterIsTrue}:{converter.GetDirectionExpenseSymbol()};{MiroLin.Tech.BL.SR.GridFilterIsFalse}:{converter.GetDirectionIncomeSymbol()}")
				.SetIsSortable();
		}
	}
}
