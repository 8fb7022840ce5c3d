/*
 * Builds the quick-filter panel for the cash balance grid by listing every parameter it shows.
 * GetFilterItemsForFill yields the inherited entity items first and then a fixed sequence of items
 * grouped into rows one to six. The groups are lookups, single entities, flags and dates, balance
 * sources and status, conversion settings, and time axis. GetDependencies extends the inherited
 * lookup dependencies so account choices follow the chosen branch. SetDefaultValues lets the base
 * set its defaults first and then preselects statuses.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Models.Balances
{
	public class CashBalanceQFModel : CashQFModel
	{
		/// <summary>
		/// This is an iterator, so items are produced lazily in yield order and that order is the
		/// display order. The Prefiltered*Ids methods run only when enumeration reaches their item.
		/// </summary>
		protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
		{
			foreach (var fItem in GetFilterEntityItems())
			{
				yield return fItem;
			}

			// Row 1 holds the three group lookups. Each allows several values and carries the
			// predefined-prefilter attribute together with the ids that prefilter uses.
			yield return new ParamViewItem
			{
				Name = nameof(AccountGroupId),
				PropertyPath = (string)new PropertyPathInfo(typeof(AccountGroup)),
				Text = LocalizationHelper.GetEntityCaption(typeof(AccountGroup)),
				AllowMultipleValue = true,
				RowGroupNumber = 1,
				AdditionalAttributes = "lookupUsePredefindedPrefilter='true'",
				PrefilteredIds = GetPrefilteredAccountGroupIds()
			};
			yield return new ParamViewItem
			{
				Name = nameof(CompanyGroupId),
				PropertyPath = (string)new PropertyPathInfo(typeof(CompanyGroup)),
				Text = LocalizationHelper.GetEntityCaption(typeof(CompanyGroup)),
				AllowMultipleValue = true,
				RowGroupNumber = 1,
				AdditionalAttributes = "lookupUsePredefindedPrefilter='true'",
				PrefilteredIds = GetPrefilteredCompanyGroupIds()
			};
			yield return new ParamViewItem
			{
				Name = nameof(BankGroupId),
				PropertyPath = (string)new PropertyPathInfo(typeof(BankGroup)),
				Text = LocalizationHelper.GetEntityCaption(typeof(BankGroup)),
				AllowMultipleValue = true,
				RowGroupNumber = 1,
				AdditionalAttributes = "lookupUsePredefindedPrefilter='true'",
				PrefilteredIds = GetPrefilteredBankGroupIds()
			};
			// Row 2 holds the individual account, company, bank, branch and currency lookups, all
			// multi-value, without prefiltering.
			yield return new ParamViewItem
			{
				Name = nameof(AccId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Account2Cash)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Account2Cash)),
				AllowMultipleValue = true,
				RowGroupNumber = 2
			};
			yield return new ParamViewItem
			{
				Name = nameof(CompanyId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Company)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Company)),
				AllowMultipleValue = true,
				RowGroupNumber = 2
			};
			yield return new ParamViewItem
			{
				Name = nameof(BankId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Bank)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Bank)),
				AllowMultipleValue = true,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 2
			};
			yield return new ParamViewItem
			{
				Name = nameof(BranchId),
				PropertyPath = (string)new PropertyPathInfo(typeof(BankBranch)),
				Text = LocalizationHelper.GetEntityCaption(typeof(BankBranch)),
				AllowMultipleValue = true,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 2
			};
			yield return new ParamViewItem
			{
				Name = nameof(CurrencyId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
				Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
				AllowMultipleValue = true,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 2
			};

			// Row 3 mixes an enum multi-select, two boolean switches and the date range. Unlike
			// the lookups, these items give a parameter type instead of an entity property path.
			yield return new ParamViewItem
			{
				Name = "BankBalanceAvailability",
				PrmType = typeof(BankBalanceAvailability).AssemblyQualifiedName,
				AllowMultipleValue = true,
				Text = BL.SR.BankBalanceAvailability,
				RowGroupNumber = 3
			};
			yield return new ParamViewItem
			{
				Name = nameof(OnlyWithDiscrepancy),
				PrmType = typeof(bool).AssemblyQualifiedName,
				Text = BL.SR.OnlyWithDiscrepancy,
				RowGroupNumber = 3
			};
			yield return new ParamViewItem
			{
				Name = nameof(HideInterco),
				PrmType = typeof(bool).AssemblyQualifiedName,
				Text = BL.SR.HideInterco,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 3
			};
			yield return new ParamViewItem
			{
				Name = nameof(FromDate),
				PrmType = typeof(System.DateTime).FullName,
				Text = BL.SR.FromDate,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 3
			};
			yield return new ParamViewItem
			{
				Name = nameof(ToDate),
				PrmType = typeof(System.DateTime).FullName,
				Text = BL.SR.ToDate,
				CssClass = "col-lg-2 col-md-6",
				RowGroupNumber = 3
			};

			// Both balance selectors in row 4 must have a value and call client-side handlers of
			// the cashGrid module instance when changed.
			yield return new ParamViewItem
			{
				Name = nameof(BankBalanceProvider),
				PrmType = typeof(BankBalanceProvider).AssemblyQualifiedName,
				Text = BL.SR.Report_BankBalance,
				AllowEmptyValue = false,
				RowGroupNumber = 4,
				OnChangeFunction = "braderex.moduleData[\"braderex.cashGrid\"].instance.onBankBalanceTypeChange"
			};
			yield return new ParamViewItem
			{
				Name = nameof(CashBalanceType),
				PrmType = typeof(CashBalanceType).AssemblyQualifiedName,
				Text = BL.SR.Report_CashBalance,
				AllowEmptyValue = false,
				RowGroupNumber = 4,
				OnChangeFunction = "braderex.moduleData[\"braderex.cashGrid\"].instance.onCashBalanceTypeChange"
			};
			// Status requires at least one value. SetDefaultValues fills it with every status, so
			// the initial state satisfies this.
			yield return new ParamViewItem
			{
				Name = nameof(Status),
				PrmType = typeof(CashFlowStatus).AssemblyQualifiedName,
				Text = BL.SR.Status,
				AllowMultipleValue = true,
				AllowEmptyValue = false,
				RowGroupNumber = 4,
			};

			// Row 5 gathers the conversion settings: report currency, reference currency,
			// quotation place and rate date option. Only the rate date option is required.
			yield return new ParamViewItem
			{
				Name = nameof(CPWCurrencyId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
				Text = BL.SR.Report_Currency,
				RowGroupNumber = 5,
			};
			yield return new ParamViewItem
			{
				Name = nameof(RefCurrencyId),
				PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
				Text = BL.SR.ReferenceCurrency,
				RowGroupNumber = 5,
			};
			yield return new ParamViewItem
			{
				Name = nameof(QPId),
				PropertyPath = (string)new PropertyPathInfo(typeof(QuotationPlace)),
				Text = LocalizationHelper.GetEntityCaption(typeof(QuotationPlace)),
				RowGroupNumber = 5,
			};
			yield return new ParamViewItem
			{
				Name = nameof(RateDateOption),
				PrmType = typeof(RateDateOptions).AssemblyQualifiedName,
				Text = BL.SR.RateDateOptions,
				AllowEmptyValue = false,
				RowGroupNumber = 5,
			};

			// Row 6 sets the time axis, date type and step, both required.
			yield return new ParamViewItem
			{
				Name = nameof(DateType),
				PrmType = typeof(BRADEREX.Cash.BL.Data.CPW.CashDateType).AssemblyQualifiedName,
				Text = BL.SR.DateType,
				AllowEmptyValue = false,
				RowGroupNumber = 6,
			};
			yield return new ParamViewItem
			{
				Name = nameof(TimeStep),
				PrmType = typeof(CashDateStep).AssemblyQualifiedName,
				Text = BL.SR.TimeStep,
				AllowEmptyValue = false,
				RowGroupNumber = 6,
			};
		}
		/// <summary>
		/// Currency is optional in this panel.
		/// </summary>
		public override bool IsCurrencyRequired()
		{
			return false;
		}

		/// <summary>
		/// This panel reports the Classic view type.
		/// </summary>
		public override CashViewType GetViewTypeImpl()
		{
			return CashViewType.Classic;
		}

		protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
		{
			var dependencies = base.GetDependencies();
			// The extra rule is added only when the base already defines dependencies for AccId,
			// so no new key is ever created here.
			if (dependencies.ContainsKey("AccId"))
			{
				// Links the account lookup to the selected branches. Accounts are restricted where
				// Account2Cash.Master.Branch.Id is in the BranchId values.
				dependencies["AccId"].Add(new Tuple<string, PropertyPathInfo, FilterOperator>(nameof(BranchId), PropertyPathInfo.Create<Account2Cash, long, Account, long>(x => x.Master, x => x.Branch.Id), FilterOperator.In));
			}
			return dependencies;
		}

		/// <summary>
		/// The base defaults run first, so the Status value set next overrides whatever the base
		/// assigned.
		/// </summary>
		protected override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// Status starts with every CashFlowStatus value, encoded by the helper as one string
			// parameter.
			this.Status = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<CashFlowStatus>();
		}
	}
}
