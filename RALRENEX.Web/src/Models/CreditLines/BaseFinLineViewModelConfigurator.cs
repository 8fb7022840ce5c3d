/*
 * Lays out the edit screen for a financial line view model: which properties appear, in what
 * order, on which tab page and in which visual group. When custom display setup runs, the base
 * setup goes first and ConfigureDisplay then builds eight pages. ConfigureDisplay numbers every
 * property from one shared counter, so their order follows the sequence of the calls. The business
 * layer is asked once whether the line is financing or investment, and that answer drives the
 * transaction type filter and the transaction type details and fees tables. Flows get content only
 * outside insert mode, schedule and skipped properties are configured last, and subclasses may
 * override those two steps and the flow column widths.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModels;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;

using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;

using RALRENEX.BL;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.FinLine;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Data.FinLines;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.Web.Models.Schedule;

using SR = RALRENEX.Web.SR;

namespace RALRENEX.Web.Models.CreditLines
{
	/// <summary>
	/// The view model type must itself be the financial line entity and expose detail and schedule
	/// view models. This lets Define expressions reach entity properties and view model properties
	/// through the same type.
	/// </summary>
	public class BaseFinLineViewModelConfigurator<TFinLineVM, TFinLine, TSchedule, TScheduleModel, TDetailVM>
		: CashFlowGeneratorVmConfigurator<TFinLineVM>
		where TFinLineVM : TFinLine, IFinLineVM<TDetailVM, TScheduleModel>, ICashFlowsGeneratorVM<TFinLineVM>, IViewModel<TFinLine>
		where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
		where TSchedule : FinLineSchedule<TFinLine>
		where TScheduleModel : FinLineScheduleModel
		where TDetailVM : FinLineDetailVM<TFinLineVM>
	{
		/// <summary>
		/// Runs the inherited display setup before adding this class's property definitions.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			ConfigureDisplay();
		}

		protected void ConfigureDisplay()
		{
			// Every page below is attached to this single group, so they all show as tabs of one
			// set.
			var pageGroup = new PageGroup(0, true);
			// Pre-increment gives the main page 0, Characteristics 1 and so on up to Schedule 7.
			int pageOrder = 0;

			// Always pre-incremented before use, so Code gets 1, Description 2, and later
			// properties keep rising.
			int propertyOrder = 0;

			// Read once here and reused by the transaction type filter and the transaction type
			// details and fees tables, so all three agree.
			bool isFinancing = IocContainer.Get<IFinLineBaseBL<TFinLine>>().IsFinancing();
			DITransactionCategory trnTypesDefualtCategory = isFinancing ? DITransactionCategory.Financing : DITransactionCategory.Investment;

			Page mainPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);
			Page detailsPage = new Page(() => SR.Characteristics, ++pageOrder);
			Page finlineCompanyDetailsPage = new Page(() => SR.CompanyDetails, ++pageOrder);
			Page finlineCounterpartyDetailsPage = new Page(() => SR.CounterpartyDetails, ++pageOrder);
			Page finlineTrnTypeDetailsPage = new Page(() => SR.TransactionTypeDetails, ++pageOrder);
			Page finlineFeesPage = new Page(() => SR.Fees, ++pageOrder);
			Page flowsPage = new Page(() => SR.Flows, ++pageOrder);
			Page schedulePage = new Page(() => SR.Schedule, ++pageOrder);

			PropertyGroup codeAndDescription = new PropertyGroup(null,
				new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
				null, true, true, null, true, null);
			Define<string>(e => e.Entity.Code).SetPropertyOrder(++propertyOrder).SetGroup(codeAndDescription).SetPageToGroup(pageGroup, mainPage);
			Define<string>(e => e.Entity.Description).SetPropertyOrder(++propertyOrder).SetGroup(codeAndDescription).SetPageToGroup(pageGroup, mainPage);

			// Each "all or multiple" switch shares a table group with its list. The switch takes
			// one column, shows no label and is pushed down 18px.
			PropertyGroup allTrnTypesGroup = new PropertyGroup(null, new TableLayoutBuilder(true, null, 8), string.Empty, true, true, null, true, null);
			Define<AllOrMultipleSwitch>(e => e.Entity.TrnTypesSwitch)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allTrnTypesGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetEnumChoice()
				.SetTableColspan(1)
				.SetLabelSupress()
				.SetAdditionalHtmlAttributes(new { style = "margin-top:18px" });

			var trnTypesControl = Define(e => e.Entity.TrnTypes)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allTrnTypesGroup)
				.SetPageToGroup(pageGroup, mainPage);

			// Limits the transaction type lookup to the default category. The enum is compared as
			// its integer text, so a financing line lists only financing category types.
			trnTypesControl
				.SetLookupPropertyFilters(new EntityFilterParametersBuilder<DITransactionType, int>()
					.Add(entity => entity.Category, FilterOperator.Equal, ((int)trnTypesDefualtCategory).ToString()));

			PropertyGroup allCompaniesGroup = new PropertyGroup(null, new TableLayoutBuilder(true, null, 8), string.Empty, true, true, null, true, null);
			Define<AllOrMultipleSwitch>(e => e.Entity.CompaniesSwitch)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allCompaniesGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetEnumChoice()
				.SetLabelSupress()
				.SetTableColspan(1)
				.SetAdditionalHtmlAttributes(new { style = "margin-top:18px" });

			Define(e => e.Entity.Companies)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allCompaniesGroup)
				.SetPageToGroup(pageGroup, mainPage);

			PropertyGroup counterpartyYourBankGroup = new PropertyGroup(null,
				new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0),
				string.Empty, true, true, null, true, null);
			// Shows each bank lookup entry as master code and description joined by " - ", for
			// example "B01 - Main Bank".
			Define(e => e.Entity.CounterpartyBank)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(counterpartyYourBankGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetLookupDisplayProperty("{0} - {1}",
				new PropertyPathInfo((Expression<Func<Bank2DI, string>>)(e => e.Master.Code)),
				new PropertyPathInfo((Expression<Func<Bank2DI, string>>)(e => e.Master.Description)));

			PropertyGroup allCounterpartiesGroup = new PropertyGroup(null, new TableLayoutBuilder(true, null, 8), string.Empty, true, true, null, true, null);
			Define<AllOrMultipleSwitch>(e => e.Entity.CounterpartiesSwitch)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allCounterpartiesGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetEnumChoice()
				.SetLabelSupress()
				.SetTableColspan(1)
				.SetAdditionalHtmlAttributes(new { style = "margin-top:18px" });

			// Makes the branch lookup depend on the chosen counterparty bank. A branch is offered
			// only when its Master.Bank.Id equals the view model's CounterpartyBank.Id, and the
			// bank code is used as the filter's display text.
			Define(e => e.Entity.CounterpartyBranches)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allCounterpartiesGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetPropertyFilteredBy(new List<(PropertyPathInfo TargetPropPath, PropertyFilter Filter)>
				{
					(PropertyPathInfo.Create<BankBranch2DI, int>(e => e.Master.Bank.Id),
						new PropertyFilter()
						{
							TargetPropertyPath = PropertyPathInfo.Create<TFinLineVM, long>(e => e.CounterpartyBank.Id),
							DisplayTextPropertyPath = PropertyPathInfo.Create<BankBranch2DI, string>(e => e.Master.Bank.Code)
						})
				});

			PropertyGroup allAccountsGroup = new PropertyGroup(null, new TableLayoutBuilder(true, null, 8), string.Empty, true, true, null, true, null);
			Define<AllOrMultipleSwitch>(e => e.Entity.AccountsSwitch)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allAccountsGroup)
				.SetPageToGroup(pageGroup, mainPage)
				.SetEnumChoice()
				.SetLabelSupress()
				.SetTableColspan(1)
				.SetAdditionalHtmlAttributes(new { style = "margin-top:18px" });

			var accountsControl = Define(e => e.Entity.Accounts)
				.SetPropertyOrder(++propertyOrder)
				.SetGroup(allAccountsGroup)
				.SetPageToGroup(pageGroup, mainPage);

			// The account lookup offers only accounts whose master is not intercompany, compared
			// against the text of false.
			accountsControl
				.SetLookupPropertyFilters(new EntityFilterParametersBuilder<Account2DI, long>()
					.Add(e => e.Master.IsInterco, FilterOperator.Equal, false.ToString()));

			PropertyGroup finlineValidityGroup = new PropertyGroup(null,
				new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
				null, true, true, null, true, null);
			// Validity dates and the amount share one grid on the Characteristics page.
			Define<DateTime>(e => e.Entity.ValidityFrom).SetPropertyOrder(++propertyOrder).SetGroup(finlineValidityGroup).SetPageToGroup(pageGroup, detailsPage);
			Define<DateTime>(e => e.Entity.ValidityTo).SetPropertyOrder(++propertyOrder).SetGroup(finlineValidityGroup).SetPageToGroup(pageGroup, detailsPage);

			// Resolved from the container and handed to the amount configuration below.
			var cashDivDirectionConverter = IocContainer.Get<ICashDirectionConverter>();

			// Binds Amount to its Currency in one control and lets its width size automatically.
			// The remaining positional arguments are passed through unchanged.
			this.ConfigureCurrencyAmount<TFinLineVM, long>(
				++propertyOrder,
				e => e.Entity.Amount,
				e => e.Entity.Currency,
				null,
				cashDivDirectionConverter,
				1,
				finlineValidityGroup, pageGroup, detailsPage,
				null, null, false, false, true, false, true, null, null, 0)
					.SetAdditionalHtmlAttributes(new { style = "width: auto;" });

			var finLineGlobalLimitsTable = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
			// Each detail collection gets its own one-column grid and its own page, tagged with a
			// FinLineDetailType so the shared helper can tell them apart.
			this.ConfigureFinLineDetails<TFinLineVM, TDetailVM>(e => e.Entity.GlobalLimits,
				finLineGlobalLimitsTable, ++propertyOrder, pageGroup, detailsPage, FinLineDetailType.GlobalLimit);

			var finLineCompanyDetailsTable = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
			this.ConfigureFinLineDetails<TFinLineVM, TDetailVM>(e => e.Entity.CompanyDetails,
				finLineCompanyDetailsTable, ++propertyOrder, pageGroup, finlineCompanyDetailsPage, FinLineDetailType.Company);

			var finLineCounterpartyDetailsTable = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
			this.ConfigureFinLineDetails<TFinLineVM, TDetailVM>(e => e.Entity.CounterpartyDetails,
				finLineCounterpartyDetailsTable, ++propertyOrder, pageGroup, finlineCounterpartyDetailsPage, FinLineDetailType.Counterparty);

			var finLineTrnTypeDetailsTable = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
			// Only this detail table and the fees table also receive isFinancing.
			this.ConfigureFinLineDetails<TFinLineVM, TDetailVM>(e => e.Entity.TrnTypeDetails,
				finLineTrnTypeDetailsTable, ++propertyOrder, pageGroup, finlineTrnTypeDetailsPage, FinLineDetailType.TrnType, isFinancing);

			var finLineFeesTable = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
			this.ConfigureFinLineFees<TFinLineVM>(e => e.Entity.Fees,
				finLineFeesTable, ++propertyOrder, pageGroup, finlineFeesPage, isFinancing);

			// The formatted flows table appears only when editing an existing line. The counter
			// goes by ref so the helper can add its own numbers after those already used.
			if (!this.IsForInsert)
			{
				ConfigureFormattedFlowsTable(ref propertyOrder, pageGroup, flowsPage);
			}

			// The schedule page does not take the counter; its property is placed with
			// DefineOrdered instead.
			ConfigureSchedulePage(pageGroup, schedulePage);

			// Runs last, after every visible property has been defined.
			ConfigurePropertiesToSkip();
		}

		protected virtual void ConfigureSchedulePage(PageGroup pageGroup, Page page)
		{
			// The schedule model is rendered through the "PaymentSchedule" custom data type
			// instead of default field editors.
			this.DefineOrdered<TScheduleModel>(e => e.Entity.ScheduleModel)
				.SetPageToGroup(pageGroup, page)
				.SetCustomDataType("PaymentSchedule");

			// Defined without a page; SetHiddenInput(false) is applied to it.
			this.Define(e => e.Entity.RecalculateSchedule)
				.SetHiddenInput(false);
		}

		protected virtual void ConfigurePropertiesToSkip()
		{
			// Hides audit properties and raw entity members. The screen shows typed detail
			// collections and ScheduleModel in place of Details and Schedule.
			SkipBaseAuditProperties();

			Define(e => e.Entity.Details).SetToSkip();
			Define(e => e.Entity.Schedule).SetToSkip();
			Define(e => e.Entity.Owner).SetToSkip();
			Define(e => e.Entity.Default).SetToSkip();
			Define(e => e.Entity.WithExtenders).SetToSkip();
		}

		/// <summary>
		/// The four width overrides size the flow grid's code, budget, description and reference
		/// columns as 8, 8, 12 and 12.
		/// </summary>
		protected override decimal FlowCodeColWidth
		{
			get
			{
				return 8;
			}
		}

		protected override decimal BudgetCodeColWidth
		{
			get
			{
				return 8;
			}
		}

		protected override decimal DescriptionColWidth
		{
			get
			{
				return 12;
			}
		}

		protected override decimal ReferenceColWidth
		{
			get
			{
				return 12;
			}
		}
	}
}
