/*
 * Configures how DiscrepancyLimit entities are shown and edited: the caption comes from the
 * entity's Code, and the properties fall into general, condition and limit groups. A single
 * running counter sets their display order. The Account lookup is narrowed by the currency,
 * branch, bank and company chosen on the same limit. The Branch lookup is narrowed by the chosen
 * bank. The amount is tied to the Currency property.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
	using BRADEREX.Reconciliation.BL.Modularity;
	using BRADEREX.Reconciliation.BL.Setup;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
	using System;
	using System.Collections.Generic;
	using GeneralSetup.BL;
	using MiroLin.BL;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
	using System.Linq.Expressions;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using SR = BRADEREX.Reconciliation.Web.SR;

	/// <summary>
	/// View Model configurator for entity DiscrepancyLimit.
	/// </summary>
	public class DiscrepancyLimitViewModelConfigurator : ViewModelConfigurator<DiscrepancyLimit, short>
	{
		public override string GetCaptionId(object entity)
		{
			// The entity's Code is what identifies a limit in captions.
			return this.GetCaptionIdFromEntity((x => x.Entity.Code), entity);
		}

		/// <summary>
		/// Specialize this method to implement customization to display.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			// Each Define takes the next value of this counter, so display order follows the order
			// of the calls below; inserting a property shifts every later one.
			int propertyOrder = 0;
			// This is used only by ConfigureCurrencyAmount in the limit group.
			IReconciliationDirectionConverter directionConverter = IocContainer.Get<IReconciliationDirectionConverter>();

            var generalTab = new PropertyGroup(() => SR.GeneralTab,
				new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
				string.Empty);
			this.Define(e => e.Entity.Code).SetPropertyOrder(propertyOrder++).SetGroup(generalTab);
			this.Define(e => e.Entity.Description).SetPropertyOrder(propertyOrder++).SetGroup(generalTab);

			var condTab = new PropertyGroup(() => SR.ConditionTab);
			
			var account = this.Define(e => e.Entity.Account).SetPropertyOrder(propertyOrder++).SetGroup(condTab);

			// Each tuple holds a DiscrepancyLimit path and two Account2Rec paths. For branch, bank
			// and company the Account2Rec paths are the id and then the description of the
			// account's master. For currency both paths are the currency Id.
			var propertyFilteredBy = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
		{
			Tuple.Create(PropertyPathInfo.Create<DiscrepancyLimit, string>(e => e.Currency.Id),
							PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id),
							PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id)),
			Tuple.Create(PropertyPathInfo.Create<DiscrepancyLimit, int>(e => e.BankBranch.Id),
							PropertyPathInfo.Create<Account2Rec, int>(e => e.Master.Branch.Id),
							PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Branch.Description)),
			Tuple.Create(PropertyPathInfo.Create<DiscrepancyLimit, int>(e => e.Bank.Id),
							PropertyPathInfo.Create<Account2Rec, int>(e => e.Master.Branch.Bank.Id),
							PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Branch.Bank.Description)),
			Tuple.Create(PropertyPathInfo.Create<DiscrepancyLimit, int>(e => e.Company.Id),
							PropertyPathInfo.Create<Account2Rec, int>(e => e.Master.AccOwner.Id),
							PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.AccOwner.Description))
		};

			// The account lookup lists accounts by their master's Code.
			account.SetPropertyFilteredBy(propertyFilteredBy).SetLookupDisplayProperty<Account2Rec>(a => a.Master.Code);
			// The initialised properties reuse the limit's currency Id and map it onto
			// Currency.Id, and the lookup shows that Id.
			this.Define(e => e.Entity.Currency)
				.SetInitialisedProperties(PropertyPathInfo.Create<DiscrepancyLimit, string>(e => e.Currency.Id),
											PropertyPathInfo.Create<Currency, string>(c => c.Id),
											PropertyPathInfo.Create<Currency, string>(c => c.Id))
				.SetPropertyOrder(propertyOrder++).SetGroup(condTab).SetLookupDisplayProperty(
											new PropertyPathInfo((Expression<Func<Currency, string>>)(w => w.Id)));
			this.Define(e => e.Entity.Company)
				.SetPropertyOrder(propertyOrder++)
				.SetGroup(condTab)
				.SetLookupDisplayProperty<Company>(e => e.Description)
				.SetDisplayName(GeneralSetup.BL.SR.Company);

			// The branch list is compared with "Equal" against the Bank Id already selected on the
			// limit, so picking a bank first narrows the branches.
			this.Define(e => e.Entity.BankBranch)
				.SetPropertyOrder(propertyOrder++)
				.SetGroup(condTab)
				.SetPropertyFilteredBy(PropertyPathInfo.Create<DiscrepancyLimit, int>(e => e.Bank.Id),
										PropertyPathInfo.Create<GeneralSetup.BL.BankBranch, int>(e => e.Bank.Id),
										PropertyPathInfo.Create<GeneralSetup.BL.BankBranch, string>(e => e.Bank.Description),
										"Equal", false)
				.SetLookupDisplayProperty<GeneralSetup.BL.BankBranch>(e => e.Description)
				.SetDisplayName(GeneralSetup.BL.SR.Branch);

			this.Define(e => e.Entity.Bank)
				.SetPropertyOrder(propertyOrder++)
				.SetGroup(condTab)
				.SetLookupDisplayProperty<Bank>(e => e.Description)
				.SetDisplayName(GeneralSetup.BL.SR.Bank);

			// This is the one property in these groups marked required, and its label is hidden.
			this.Define(e => e.Entity.ApplicableIn)
				.SetPropertyOrder(propertyOrder++)
				.SetGroup(condTab)
				.SetRequired(true)
				.SetLabelSupress(true);

			var limitTab = new PropertyGroup(() => SR.LimitTab);
            // The amount gets one order slot and uses the limit's Currency as its currency. The
            // null and 0 arguments are passed through to the base helper as they stand.
            this.ConfigureCurrencyAmount(propertyOrder++, e => e.Entity.Amount, e => e.Entity.Currency, null, directionConverter, 0,
															limitTab);
			this.Define(e => e.Entity.IsPercentage)
				.SetPropertyOrder(propertyOrder++)
				.SetGroup(limitTab);

			this.Define(e => e.Entity.BalancingGlType)
				.SetPropertyOrder(propertyOrder++)
				.SetLookupDisplayProperty<GlType>(e => e.Description)
				.SetGroup(limitTab);

			// AmntCcy is excluded from the generated display.
			this.Define(e => e.Entity.AmntCcy).SetToSkip(true);
		}
	}
}
