
/*
 * Defines the calculated grid columns for bank statements: formatted transaction and counter-value
 * amounts, amounts signed by direction, a debit/credit direction symbol, the origin description
 * and linked GL types. The constructor builds every column config through InitFields. AllConfigs
 * and the custom display settings then gather those configs lazily and cache them. The two
 * formatted amount columns have Excel actions that leave themselves out of the export and add the
 * raw amount, currency id and direction columns at the same order. The GL types column reads a
 * dictionary that its pre-fill step builds on the shared GlTypesFieldData before rows are
 * evaluated.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Modularity;


using Ioc = MiroLin.BL.IocContainer;

using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using BnkViewParams = BRADEREX.Reconciliation.BL.Data.BnkStatementCalcFieldsConfig<BRADEREX.Reconciliation.BL.Data.BnkStatement>;

namespace BRADEREX.Reconciliation.BL.Data
{
	/// <summary>
	/// The type parameter only constrains the class; every column below is built against
	/// BnkStatement itself.
	/// </summary>
	public class BnkStatementCalcFieldsConfig<TBnkStatement> : BaseCalcFieldsConfig<TBnkStatement, long, GlTypesFieldData> where TBnkStatement : BnkStatement
	{
		#region Fields-------

		/// <summary>
		/// Built on first access to AllConfigs; InitFields has already set every property by then,
		/// so the list holds the constructed configs.
		/// </summary>
		IEnumerable<IEntityViewColumnConfig> _allConfigs;
		IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

		public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }
		public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }
		public IEntityViewColumnConfig TrnDirection { get; private set; }
		public IEntityViewColumnConfig TrnAmountAccordingDirection { get; private set; }
		public IEntityViewColumnConfig CntrvAmountAccordingDirection { get; private set; }
		public IEntityViewColumnConfig Origin { get; private set; }
		public IEntityViewColumnConfig LinkedGlTypes { get; private set; }

		#endregion //-------Fields

		#region Overriden public members-

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>()
			{
				TrnAmountFormatted,
				CntrvAmountFormatted,
				TrnAmountAccordingDirection,
				CntrvAmountAccordingDirection,
				TrnDirection,
				Origin,
				LinkedGlTypes
			});

		/// <summary>
		/// Only the four amount columns get display settings: formatted amounts use the
		/// formatted-decimal CSS, signed amounts use the plain decimal CSS. Origin, direction and
		/// GL types get none. The dictionary is built once and reused.
		/// </summary>
		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
			{
				{ TrnAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
				{ CntrvAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
				{ TrnAmountAccordingDirection.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings },
				{ CntrvAmountAccordingDirection.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings }
			});
		}
		#endregion	//--------Overriden public members

		#region	Constructors---
		public BnkStatementCalcFieldsConfig()
		{
			InitFields();
		}
		#endregion	//------Constructors

		#region Other--------------

		void InitFields()
		{
			// The origin id is unboxed as a byte and wrapped in BnkStatementOrigin only to read
			// its Description, which is why the column type is string.
			Origin = CalculatedColumnConfig<BnkStatement, long, object>.Create(new[]
				{
					new SubPropertyConfig<BnkStatement>(entity => entity.Origin.Id, true)
				},
				(p, _) => new BnkStatementOrigin((byte)p[0]).Description, "Origin", SR.Origin, typeof(string)).SetIsSortable();

			// Resolved once and captured by the formatted-amount and direction lambdas, so it must
			// be registered before this config is constructed.
			var converter = Ioc.Get<IReconciliationDirectionConverter>();

			TrnAmountFormatted = ((CalculatedColumnConfig<BnkStatement, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<BnkStatement, long>(entity => entity.TrnAmount,
				entity => entity.IsDebit, entity => entity.TrnCurrency, nameof(TrnAmountFormatted), SR.TrnAmount, converter))
				.SetExcelAction((config, parameters, curCalcColumn) =>
			    {
				    // The action receives the config as a base type and casts it back to reach
				    // TrnDirection.
				    var typedConfig = (BnkStatementCalcFieldsConfig<TBnkStatement>)config;
				    curCalcColumn.XLExclude = true;
				    // Reuses a direction column the caller already requested when one matches
				    // TrnDirection's property path, and falls back to TrnDirection's own column
				    // otherwise. The variable holds that direction column despite its name.
				    var currencyColumn = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.InvariantCulture)) ??
                                         typedConfig.TrnDirection.Column;

		            // The raw amount takes the formatted column's order, aggregate and caption, so
		            // the export shows a numeric cell in the same position.
		            EntityViewColumnParameter entityViewColumn = parameters.AddColumn<BnkStatement, long>(entity => entity.TrnAmount);
				    entityViewColumn.Order = curCalcColumn.Order;
				    entityViewColumn.Aggregate = curCalcColumn.Aggregate;
				    entityViewColumn.Caption = curCalcColumn.Caption;
				    // Tells the Excel export to take the number of decimals for each row from the
				    // transaction currency.
				    entityViewColumn.XLDecsNumPropPath = PropertyPathInfo.New<BnkStatement>(entity => entity.TrnCurrency.DecimalsNumber).PropertyPathWithRoot;
				    // The currency id is added at the same order so it sits next to the amount.
				    parameters.AddColumn<BnkStatement, long>(p => p.TrnCurrency.Id).Order = curCalcColumn.Order;
			        parameters.AddCalcColumnForExcel<BnkStatementCalcFieldsConfig<TBnkStatement>>(currencyColumn, curCalcColumn.Order);
			    }).SetIsSortable();
			// Same export scheme as TrnAmountFormatted, except the amount and currency come from
			// the account master's currency.
			CntrvAmountFormatted = ((CalculatedColumnConfig<BnkStatement, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<BnkStatement, long>(entity => entity.Amount,
				entity => entity.IsDebit, entity => entity.Account.Master.Currency, nameof(CntrvAmountFormatted), SR.Amount, converter))
				.SetIsSortable().SetExcelAction((calcConfig, parameters, curCalcColumn) =>
			    {
				    var typedConfig = (BnkStatementCalcFieldsConfig<TBnkStatement>)calcConfig;
				    curCalcColumn.XLExclude = true;
				    var currencyColumn = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.InvariantCulture)) ??
                                         typedConfig.TrnDirection.Column;

		            EntityViewColumnParameter entityViewColumn = parameters.AddColumn<BnkStatement, long>(entity => entity.Amount);
				    entityViewColumn.Order = curCalcColumn.Order;
				    entityViewColumn.Aggregate = curCalcColumn.Aggregate;
				    entityViewColumn.Caption = curCalcColumn.Caption;
				    entityViewColumn.XLDecsNumPropPath = PropertyPathInfo.New<BnkStatement>(entity => entity.Account.Master.Currency.DecimalsNumber).PropertyPathWithRoot;
				    parameters.AddColumn<BnkStatement, long>(p => p.Account.Master.Currency.Id).Order = curCalcColumn.Order;
			        parameters.AddCalcColumnForExcel<BnkStatementCalcFieldsConfig<TBnkStatement>>(currencyColumn, curCalcColumn.Order);
			    });

			// Combines TrnAmount with IsDebit through AmountAccordingToDirection and exposes the
			// result as a sortable decimal.
			TrnAmountAccordingDirection = CalculatedColumnConfig<BnkStatement, long, BnkViewParams>.Create(
				new[]
				{
					new SubPropertyConfig<BnkStatement>(e => e.TrnAmount, false),
					new SubPropertyConfig<BnkStatement>(e => e.IsDebit, false)
				},
				(p, _) => BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.AmountAccordingToDirection((decimal)p[0], (bool)p[1]), "TrnAmountAccordingDirection", SR.TrnAmountAccordingDirection, typeof(decimal))
				.SetIsSortable();

			CntrvAmountAccordingDirection = CalculatedColumnConfig<BnkStatement, long, BnkViewParams>.Create(
				new[]
				{
					new SubPropertyConfig<BnkStatement>(e => e.Amount, false),
					new SubPropertyConfig<BnkStatement>(e => e.IsDebit, false)
				},
				(p, _) => BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.AmountAccordingToDirection((decimal)p[0], (bool)p[1]), "CntrvAmountAccordingDirection", SR.CntrvAmountAccordingDirection, typeof(decimal))
				.SetIsSortable();

			// The filter string lists the grid's true label with the expense symbol and its false
			// label with the income symbol. Filtering on expense therefore selects rows with
			// IsDebit = true, matching the symbol BoolToSymbol shows.
			TrnDirection = ((CalculatedColumnConfig<BnkStatement, long, object>)EntityViewParametersExtensions.GetNewCalcColumn<BnkStatement, long>(
				new Expression<Func<BnkStatement, object>>[] { entity => entity.IsDebit },
				(p, _) => converter.BoolToSymbol((bool)p[0]), "TrnDirection",
			    SR.Direction, null, new int[1], $"{MiroLin.Tech.BL.SR.GridFilterIsTrue}:{converter.GetDirectionExpenseSymbol()};{MiroLin.Tech.BL.SR.GridFilterIsFalse}:{converter.GetDirectionIncomeSymbol()}"))
				.SetIsSortable();

			#region GLTypes
			// Each row looks up its own statement Id in the dictionary built by the pre-fill
			// action.
			LinkedGlTypes = CalculatedColumnConfig<BnkStatement, long, GlTypesFieldData>.Create(new[]
			{
				new SubPropertyConfig<BnkStatement>(entity => entity.Id, false)
			},
			(p, data) =>
			{
				// A missing id leaves value null, which is shown as an empty string.
				data.GlTypes.TryGetValue((long)p[0], out string value);
				return value ?? string.Empty;
			}, nameof(LinkedGlTypes), SR.GLTypes)
			.SetPreFillAction((glTypesData, entryData, _) =>
			{
				// The lookup work is wrapped in ExecOncePerFlag with flag 1 on the shared
				// glTypesData.
				ExecOncePerFlag(1, glTypesData, () =>
				{
					var repo = Ioc.Get<IBtc2GlCorrespondenceIdentificRuleRepository>();
					var corrGlTypeRepo = Ioc.Get<IBtc2GlCorrespondenceRepository>();
					// Each entry row's first value is the statement Id, which is parsed from its
					// string form. The query stays lazy and runs inside the loop.
					var identifiers = entryData.Select(p => long.Parse(p[0].ToString()));

					// The dictionary is replaced rather than merged. Dictionary.Add throws on a
					// duplicate id, so entryData must list each statement once.
					glTypesData.GlTypes = new Dictionary<long, string>();
					foreach (var m in identifiers)
					{
						// One repository call per statement. For example, types "A" and "B" for id
						// 5 are stored as "A, B".
						var typesString = corrGlTypeRepo.GetGlTypesById(m);
						glTypesData.GlTypes.Add(m, string.Join(", ", typesString));
					}
				});
			});
			#endregion //-------GLTypes
		}
		#endregion //----Other
	}
}
