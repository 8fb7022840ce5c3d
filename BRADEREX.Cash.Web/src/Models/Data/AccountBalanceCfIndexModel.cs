/*
 * Sets up the list and the form for AccountBalanceCf records keyed by long. The index model ties
 * the grid to the AccountBalanceCfFileConfig calc fields. It fills the default grid with five
 * entity columns and a calculated formatted amount column, two sort keys and three quick filters.
 * The configurator lays the fields out on a general page in one page group, numbering them with a
 * shared counter. It also puts the creation timestamp, disabled, on a second page.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using IocContainer = MiroLin.BL.IocContainer;
using PropertyGroup = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup;
// ReSharper disable DelegateSubtraction
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Models.Data
{
	#region Index
	
	[DisplayEntityName("BalanceRecordsCf", typeof(SR))]
	public class AccountBalanceCfIndexModel : BaseReadOnlyModel<AccountBalanceCf, long>
	{
		#region construction

		public AccountBalanceCfIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region overrides

		/// <summary>
		/// The config type picked here must match the cast in FillPredefinedSettingsView, because
		/// `as` yields null for any other type.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<AccountBalanceCfFileConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// The view is required, so a null argument fails at once instead of at the first
			// AddColumn call.
			if (parametersView == null) { throw new ArgumentNullException(nameof(parametersView)); }

			parametersView.AddColumn<AccountBalanceCf, long>(
				entity => entity.Acc.Master.Code);

			parametersView.AddColumn<AccountBalanceCf, long>(
				entity => entity.ValueDate);

			parametersView.AddColumn<AccountBalanceCf, long>(
				entity => entity.TrnDate);

			parametersView.AddColumn<AccountBalanceCf, long>(
				entity => entity.BalTp);

			parametersView.AddColumn<AccountBalanceCf, long>(
				entity => entity.Notes);

			// The calculated amount column is read from the config made by
			// GetCalcFieldsConfigFactory, cast back to its concrete type so the lambda can name
			// AmountIFormatted.
			parametersView.AddCalcColumn<AccountBalanceCfFileConfig>(CalcFieldsConfig as AccountBalanceCfFileConfig, b => b.AmountIFormatted);
			// Account master code is sorted ascending, and the value date sort is added after it
			// in descending order.
			parametersView.AddSorting<AccountBalanceCf, long>(
				entity => entity.Acc.Master.Code,
				OrderDirection.Asc
				);
			parametersView.AddSorting<AccountBalanceCf, long>(
				entity => entity.ValueDate,
				OrderDirection.Desc
				);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) { throw new ArgumentNullException(nameof(parametersFilter));}

			// Each quick filter is an equality filter on account code, value date or transaction
			// date, and each starts with an empty value.
			parametersFilter.AddFilter<AccountBalanceCf, long>(
				entity => entity.Acc.Master.Code, FilterOperator.Equal, string.Empty);

			parametersFilter.AddFilter<AccountBalanceCf, long>(
				entity => entity.ValueDate, FilterOperator.Equal, string.Empty);

			parametersFilter.AddFilter<AccountBalanceCf, long>(
				entity => entity.TrnDate, FilterOperator.Equal, string.Empty);
		}

		#endregion
	}

	#endregion
	#region Form

	/// <summary>
	/// Builds the edit form for AccountBalanceCf by declaring each field's order, group and page.
	/// </summary>
	public class AccountBalanceCfViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<AccountBalanceCf, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			// The counter is pre-incremented for each later field, so Acc gets 0, then TrnDate 1,
			// ValueDate 2, BalTp 3, Notes 4 and the amount 5.
			var pOrder = 0;
			// The cash direction converter comes from the container and is used only by
			// ConfigureCurrencyAmount below.
			var cashDir = IocContainer.Get<ICashDirectionConverter>();
			var mainGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General, true);
			var mainContentPageGroup = new PageGroup(0, true);
			// Pages are numbered the same way, so the main page is 0 and the additional page is 1
			// through ++pageOrder.
			var pageOrder = 0;
			var mainPage = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);
			var additionalPage = new Page(() => SR.AdditionalInfo, ++pageOrder, false);
			// The account field is wired to currency id paths on both the entity and Account2Cash,
			// and its lookup shows the account master code.
			this.Define(e => e.Entity.Acc)
				.SetPropertyOrder(pOrder)
				.SetGroup(mainGroup)
				.SetPageToGroup(mainContentPageGroup, mainPage)
				.SetInitialisedProperties(PropertyPathInfo.Create<AccountBalanceCf, string>(e => e.Acc.Master.Currency.Id), PropertyPathInfo.Create<BL.Setup.Account2Cash, string>(e => e.Master.Currency.Id), PropertyPathInfo.Create<BL.Setup.Account2Cash, string>(e => e.Master.Currency.Id))
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BL.Setup.Account2Cash, string>>)(e => e.Master.Code)));

			this.Define(e => e.Entity.TrnDate)
				.SetPropertyOrder(++pOrder)
				.SetGroup(mainGroup)
				.SetPageToGroup(mainContentPageGroup, mainPage);

			this.Define(e => e.Entity.ValueDate)
				.SetPropertyOrder(++pOrder)
				.SetGroup(mainGroup)
				.SetPageToGroup(mainContentPageGroup, mainPage);

			this.Define(e => e.Entity.BalTp)
				.SetPropertyOrder(++pOrder)
				.SetGroup(mainGroup)
				.SetPageToGroup(mainContentPageGroup, mainPage);

			this.Define(e => e.Entity.Notes)
				.SetPropertyOrder(++pOrder)
				.SetGroup(mainGroup)
				.SetPageToGroup(mainContentPageGroup, mainPage)
				.SetKendoEditor();

			this.Define(e => e.Entity.User)
				.SetHiddenInput(false, true);

			// The amount takes the next order slot and is tied to the account master's currency
			// and the IsDebitI flag, and the converter resolved above is passed in.
			this.ConfigureCurrencyAmount(++pOrder,
				e => e.Entity.AmountI,
				e => e.Entity.Acc.Master.Currency,
				e => e.Entity.IsDebitI,
				cashDir,
				1,
				mainGroup, mainContentPageGroup, mainPage
				);

			// The creation timestamp is set up with DefineOrdered instead of the pOrder counter,
			// is disabled, and goes on the additional page.
			this.DefineOrdered(e => e.Entity.CreationDateTime).SetDisabled(true, false).SetPageToGroup(mainContentPageGroup, additionalPage);
		}
	}


	#endregion
}
