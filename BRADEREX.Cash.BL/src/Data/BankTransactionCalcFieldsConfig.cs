/*
 * Declares the calculated grid columns for bank-transaction views: formatted and signed amounts,
 * direction, the BTC code pair, origin, value-date and commission discrepancies, and linked flow
 * codes. The constructor builds every column config once, and the lazily cached AllConfigs list
 * and display-settings map then read those built configs. Each column names the entity
 * sub-properties it needs; the grid fetches them and passes them as the object array `p` to the
 * column's evaluator in the order listed. The two formatted-amount columns also carry Excel
 * actions that swap the formatted text for raw amount, currency and direction columns. Flow codes
 * are batch-loaded into a shared FlowCodesFieldData before rows are evaluated.
 */
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.ClaimLetters;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL.Extensions;
using SR = BRADEREX.Cash.BL.SR;
namespace BRADEREX.Cash.BL.Data
{
	/// <summary>
	/// FlowCodesFieldData is the shared per-request data that is passed as the second evaluator
	/// argument, and only the LinkedFlowCodes column uses it.
	/// </summary>
	public class BankTransactionCalcFieldsConfig<TBankTransaction>: BaseCalcFieldsConfig<TBankTransaction, long, FlowCodesFieldData> where TBankTransaction : Cash.BL.Data.BankTransaction
	{
		public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }
		public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }
		public IEntityViewColumnConfig BTCCodeAndLocal { get; private set; }
		public IEntityViewColumnConfig TrnAmountAccordingToDirection { get; private set; }
		public IEntityViewColumnConfig CntrvAmountAccordingToDirection { get; private set; }
		public IEntityViewColumnConfig TrnDirection { get; private set; }
		public IEntityViewColumnConfig DiscrepancyByValueDate { get; private set; }
		public IEntityViewColumnConfig CommissionDiscrepancy { get; private set; }
		public IEntityViewColumnConfig Origin { get; private set; }
		public IEntityViewColumnConfig LinkedFlowCodes { get; private set; }

		/// <summary>
		/// Built on first read of AllConfigs; this works only because the constructor has already
		/// set every property, otherwise the list would hold nulls.
		/// </summary>
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs =>
			_allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
				{
					CntrvAmountFormatted,
					TrnAmountFormatted,
					TrnAmountAccordingToDirection,
					CntrvAmountAccordingToDirection,
					BTCCodeAndLocal,
					TrnDirection,
					DiscrepancyByValueDate,
					CommissionDiscrepancy,
					Origin,
					LinkedFlowCodes
				});
		/// <summary>
		/// Cache for GetCustomDisplaySettingsForCalcProperties, keyed by each column's property
		/// path; columns without an entry keep default display settings.
		/// </summary>
		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
				{
					{ CntrvAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings},
					{ TrnAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings},
					{ TrnAmountAccordingToDirection.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings},
					{ CntrvAmountAccordingToDirection.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings},
					{ DiscrepancyByValueDate.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DiscrepancyByValueDate},
					{ CommissionDiscrepancy.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.DiscrepancyByValueDate}
				});
		}

		public BankTransactionCalcFieldsConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			// The unboxing casts in these evaluators need the exact boxed type: Origin.Id must
			// come back as a byte, BTC.Id as a short and Account.Id as a long, or an
			// InvalidCastException is thrown per row.
			Origin = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>.Create(SubPropertyConfig<Cash.BL.Data.BankTransaction>.Single(entity => entity.Origin.Id, true), (p, _) => new BankTransactionOrigin((byte) p[0]).Description,
				"Origin", SR.Origin, typeof(string))
				.SetIsSortable();
			// Resolved once and captured by the formatting, direction and filter closures below.
			var converter = IocContainer.Get<ICashDirectionConverter>();
			CntrvAmountFormatted = ((CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<Cash.BL.Data.BankTransaction, long>(entity => entity.Amount, entity => entity.IsDebit, entity => entity.CntrvCurrency,
				"CntrvAmountFormatted", SR.Amount, converter))
				.SetIsSortable()
				.SetExcelAction((calcConfig, parameters, curCalcColumn) =>
				{
					// The action receives the config as a base type, so it is cast back to read
					// this instance's TrnDirection column.
					var typedConfig = (BankTransactionCalcFieldsConfig<TBankTransaction>)calcConfig;
					// The formatted text is kept out of the workbook; raw numeric columns placed
					// at the same Order stand in for it.
					curCalcColumn.XLExclude = true;
					// A direction column the user already chose is reused (exact ordinal path
					// match); otherwise this config's own TrnDirection column is added.
					var trnDirectionColumnParameter = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.Ordinal));
					trnDirectionColumnParameter = trnDirectionColumnParameter ?? typedConfig.TrnDirection.Column;
					var amountColumn = parameters.AddColumn<Cash.BL.Data.BankTransaction, long>(entity => entity.Amount);
					// ReSharper disable once PossibleNullReferenceException
					amountColumn.Order = curCalcColumn.Order;
					amountColumn.Aggregate = curCalcColumn.Aggregate;
					amountColumn.Caption = curCalcColumn.Caption;
					// The counter-value amount takes its decimal places from the account master
					// currency, not from CntrvCurrency, which the on-screen formatting uses.
					var cntrvDecimalsNumberPropertyPath = MiroLin.BL.PropertyPathInfo.New<Cash.BL.Data.BankTransaction>(entity => entity.Account.Master.Currency.DecimalsNumber);
					amountColumn.XLDecsNumPropPath = cntrvDecimalsNumberPropertyPath.PropertyPathWithRoot;
					var cntrvCurrencyColumn = parameters.AddColumn<Cash.BL.Data.BankTransaction, long>(entity => entity.Account.Master.Currency.Id);
					// ReSharper disable once PossibleNullReferenceException
					cntrvCurrencyColumn.Order = curCalcColumn.Order;
					// Adds the direction column at the same Order, so amount, currency and
					// direction land side by side in the export.
					parameters.AddCalcColumnForExcel<BankTransactionCalcFieldsConfig<TBankTransaction>>(trnDirectionColumnParameter, curCalcColumn.Order);
				});
			TrnAmountFormatted = ((CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>)EntityViewParamsExtensions.GetAmountFormattedColumnConfig<Cash.BL.Data.BankTransaction, long>(entity => entity.TrnAmount, entity => entity.IsDebit, entity => entity.TrnCurrency,
				"TrnAmountFormatted", SR.TrnAmount, converter))
				.SetIsSortable()
				.SetExcelAction((config, parameters, curCalcColumn) =>
				{
					// Same Excel replacement as CntrvAmountFormatted, but built on TrnAmount and
					// TrnCurrency.
					var typedConfig = (BankTransactionCalcFieldsConfig<TBankTransaction>)config;
					curCalcColumn.XLExclude = true;
					var trnDirectionColumnParameter = parameters.Columns.FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath, StringComparison.Ordinal));
					trnDirectionColumnParameter = trnDirectionColumnParameter ?? typedConfig.TrnDirection.Column;
					var amountColumn = parameters.AddColumn<Cash.BL.Data.BankTransaction, long>(entity => entity.TrnAmount);
					// ReSharper disable once PossibleNullReferenceException
					amountColumn.Order = curCalcColumn.Order;
					amountColumn.Aggregate = curCalcColumn.Aggregate;
					amountColumn.Caption = curCalcColumn.Caption;
					var trnDecimalsNumberPropertyPath = MiroLin.BL.PropertyPathInfo.New<Cash.BL.Data.BankTransaction>(entity => entity.TrnCurrency.DecimalsNumber);
					amountColumn.XLDecsNumPropPath = trnDecimalsNumberPropertyPath.PropertyPathWithRoot;
					var trnCurrencyColumn = parameters.AddColumn<Cash.BL.Data.BankTransaction, long>(entity => entity.TrnCurrency.Id);
					// ReSharper disable once PossibleNullReferenceException
					trnCurrencyColumn.Order = curCalcColumn.Order;
					parameters.AddCalcColumnForExcel<BankTransactionCalcFieldsConfig<TBankTransaction>>(trnDirectionColumnParameter, curCalcColumn.Order);
				});
			
			BTCCodeAndLocal = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>.Create(
				new[]
				{
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.BTC.Code),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.BTCLocal, true)
				},
				(p, _) =>
				{
					// Null or non-string values become empty strings. Example: code "A1" and local
					// "X" give display text "A1<->X", while an empty local gives just "A1"; both
					// raw parts go to GetJsonValue alongside the display text.
					var code = p[0] as string ?? "";
					var codeLocal = p[1] as string ?? "";
					return EntityViewParameters.GetJsonValue((code + (string.IsNullOrEmpty(codeLocal) ? "" : ("<->" + codeLocal))), new[] { code, codeLocal });
				},
				"BTCCodeAndLocal", SR.BTCCodeAndLocal, typeof(string))
			.SetIsSortable();

			TrnAmountAccordingToDirection = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>
				.Create(
					new[]
					{
						new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.TrnAmount),
						new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.IsDebit)
					},
					(p, _) => (object) EntityViewParamsExtensions.AmountAccordingToDirection((decimal) p[0], (bool) p[1]),
					"TrnAmountAccordingToDirection", SR.TrnAmountWithDir, typeof(decimal))
				.SetIsSortable();
			CntrvAmountAccordingToDirection = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>
				.Create(
					new[]
					{
						new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.Amount),
						new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.IsDebit)
					},
					(p, _) => (object)EntityViewParamsExtensions.AmountAccordingToDirection((decimal)p[0], (bool)p[1]),
					"CntrvAmountAccordingToDirection", SR.CntrvAmountWithDir, typeof(decimal))
				.SetIsSortable();
			TrnDirection = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>.Create(SubPropertyConfig<Cash.BL.Data.BankTransaction>.Single(entity => entity.IsDebit, true),
				(p, _) => converter.BoolToSymbol((bool) p[0]),
				"TrnDirection", SR.Direction, typeof(string),
					filterEditorValueList: MiroLin.Tech.BL.SR.GridFilterIsTrue + ":" + converter.GetDirectionExpenseSymbol() + ";" + MiroLin.Tech.BL.SR.GridFilterIsFalse + ":" + converter.GetDirectionIncomeSymbol())
				.SetIsSortable();

			DiscrepancyByValueDate = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>.Create(new []
			{
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.Account.Id),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.BTC.Id),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.TrnDate),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.ValueDate)
				},
				(p, _) =>
				{
					var accountId = (long)p[0];
					var btcId = (short)p[1];
					var trnDate = (DateTime)p[2];
					var valueDate = (DateTime)p[3];
					// The provider is resolved and queried once per row, with no caching here.
					var discrepancy = IocContainer.Get<IValueDateDiscrepancyProvider>().GetDiscrepancy(accountId, btcId, trnDate, valueDate);
					var valueDateDiscrepancyInfo = new ValueDateDiscrepancyInfo();
					// Only a communicated discrepancy fills the numeric fields; otherwise they
					// stay null and only resulttype is set.
					if (discrepancy.IsCommunicated)
					{
						valueDateDiscrepancyInfo.BAVDS = discrepancy.BAVDS;
						valueDateDiscrepancyInfo.SXAVDS = discrepancy.SXAVDS;
						valueDateDiscrepancyInfo.VDD = discrepancy.VDD;
						valueDateDiscrepancyInfo.resulttype = discrepancy.IsAppropriate ? "appropriate" : "notAppropriate";
					}
					else
					{
						valueDateDiscrepancyInfo.resulttype = "notCommunicated";
					}
					// The column yields a JSON string; the type property tells the two discrepancy
					// payload shapes apart.
					return MiroLin.BL.Serialization.JSON.SerializeObject(valueDateDiscrepancyInfo);
				}, "DiscrepancyByValueDate", SR.DiscrepancyByValueDate, typeof(string));
			CommissionDiscrepancy = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, object>.Create(new[]
			{
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.Account.Id),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.BTC.Id),
					new SubPropertyConfig<Cash.BL.Data.BankTransaction>(entity => entity.SubjectToFees)
				},
				(p, _) =>
				{
					var accountId = (long) p[0];
					// The cast to bool? accepts both a null SubjectToFees and a boxed bool.
					bool? subjectToFees = (bool?) p[2];
					var btcId = (short) p[1];
					var discrepancy = IocContainer.Get<ICommissionDiscrepancyProvider>().GetDiscrepancy(subjectToFees, accountId, btcId);
					return MiroLin.BL.Serialization.JSON.SerializeObject(new CommissionDiscrepancyInfo
					{
						BACS = LocalizationHelper.GetEnumElementCaption(discrepancy.BACS),
						SXACS = LocalizationHelper.GetEnumElementCaption(discrepancy.SXACS),
						resulttype = discrepancy.IsAppropriate ? "appropriate" : !discrepancy.IsCommunicated ? "notCommunicated" : "notAppropriate"
					});
				}, "CommissionDiscrepancy", SR.DiscrepancyByCommission, typeof(string));

			// Unlike the other columns, this one uses FlowCodesFieldData as its data type and is
			// not marked sortable.
			LinkedFlowCodes = CalculatedColumnConfig<Cash.BL.Data.BankTransaction, long, FlowCodesFieldData>.Create(
				SubPropertyConfig<Cash.BL.Data.BankTransaction>.Single(entity => entity.Id),
				(p, data) =>
				{
					// Ids absent from the pre-filled dictionary give an empty string instead of
					// null.
					data.FlowCodes.TryGetValue((long)p[0], out var flowCodes);
					return flowCodes ?? string.Empty;
				}, "LinkedFlowCodes", SR.FlowCodes)
				.SetPreFillAction((flowCodesData, entryData, _) =>
				{
					// The fill is wrapped in ExecOncePerFlag with flag 1 and replaces FlowCodes
					// with a new dictionary built from the ids of every row in entryData.
					ExecOncePerFlag(1, flowCodesData, () =>
					{
						var flowCodeRepository = IocContainer.Get<IFlowCodeRepository>();
						var ids = entryData.Select(p => (long)p[0]);
						flowCodesData.FlowCodes = new Dictionary<long, string>();
						foreach (var id in ids)
						{
							// One repository call per row id. Ids must be distinct, because
							// Dictionary.Add throws on a repeated key.
							var flowCodes = flowCodeRepository.GetFlowCodesById(id);
							flowCodesData.FlowCodes.Add(id, flowCodes);
						}
					});
				});
		}

		/// <summary>
		/// Base payload for both discrepancy columns; each subclass fixes type, and the evaluator
		/// sets resulttype to "appropriate", "notAppropriate" or "notCommunicated".
		/// </summary>
		private abstract class BaseDiscrepancyInfo
		{
			public abstract string type { get; }
			public string resulttype { get; set; }
		}

		/// <summary>
		/// Payload for the value-date column; the three nullable ints are copied from the provider
		/// result only when it was communicated.
		/// </summary>
		private class ValueDateDiscrepancyInfo : BaseDiscrepancyInfo
		{
			public override string type => "valueDateDiscrepancy";

			public int? BAVDS { get; set; }
			public int? SXAVDS { get; set; }
			public int? VDD { get; set; }
		}

		/// <summary>
		/// Payload for the commission column; both strings hold localized enum captions from
		/// LocalizationHelper.
		/// </summary>
		private class CommissionDiscrepancyInfo : BaseDiscrepancyInfo
		{
			public override string type => "commissionDiscrepancy";

			public string BACS { get; set; }
			public string SXACS { get; set; }
		}
	}
}
