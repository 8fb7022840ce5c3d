/*
 * Sets up how the intercompany payment form is laid out and how it behaves. Fields go on a
 * general-info page and a chart page inside one page group. Company and account lookups are
 * chained so that each choice narrows the next. The clone action is removed from the card.
 * InitializeCustomDisplay keeps one running order counter and one page index, and every Define
 * call and helper uses them in turn. HasFlows drives a shared condition that disables the
 * participant fields once the payment has cash flows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using SR = BRADEREX.GeneralSetup.Web.SR;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
	public class IntercoPaymentViewModelConfigurator : EditableCashFlowGeneratorVmConfigurator<IntercoPaymentVM>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			var displayViewGroup = new PageGroup(0, true);
			var pageIndex = 0;
			// Ignores its object argument. A field is disabled only when the entity already has at
			// least one cash flow.
			Func<HtmlHelper, object, bool> cmpDisabledCondition = (helper, n) => HasFlows(helper);
			// The post-increment gives this page index 0 and leaves pageIndex at 1 for the flows
			// page step further down.
			var agisDimSetPage = new Page(() => SR.GeneralInfo, pageIndex++, true);

			var trnSetupProvider = IocContainer.Get<ICashDirectionConverter>();

			var order = 0;
			// A single table-layout group shared by most fields on the general page, so they
			// render together in one table.
			var propertyInfo = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty, false, true, null, true, null);

			Define(e => e.Entity.GeneralInfo)
				.SetPropertyOrder(order)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			var typeDescriptor = Define(e => e.Entity.GeneralInfo.Type)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage)
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<CashTransactionType, string>>)(e => e.Code)));

			var typeFilter = new EntityFilterParametersBuilder<CashTransactionType, int>();
			// ToString("d") turns the enum into its numeric string, so the Type lookup lists only
			// transaction types whose category holds the Intercompany value.
			typeFilter.Add(entity => entity.Category, FilterOperator.Equal, CashTransactionCategory.Intercompany.ToString("d"));

			typeDescriptor.SetLookupPropertyFilters(typeFilter);

			// The transaction number is shown but cannot be edited.
			Define(e => e.Entity.GeneralInfo.TrnNumber)
				.SetPropertyOrder(order += 1)
				.SetDisabled(true, false)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			Define(e => e.Entity.GeneralInfo.Description)
				.SetPropertyOrder(order += 1)
				.SetTableColspan(3)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			Define(e => e.Entity.Properties)
				.SetPropertyOrder(order += 1)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			Define(e => e.Entity.Participants)
				.SetPropertyOrder(order += 1)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			var joinSettings = new EntityFilterParameters();


			Define(e => e.Entity.Participants.From)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage)
				.SetLookupDisplayProperty<Company>(e => e.Code)
				.SetLookupPropertyFilters(joinSettings)
				.SetDisabled(cmpDisabledCondition);

			var toDescriptor = Define(e => e.Entity.Participants.To)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage)
				.SetLookupDisplayProperty<Company>(e => e.Code);

			// The To lookup depends on two values: the current ChartId, matched against the
			// chart's company owner, and the selected From company, compared with Company.Id using
			// Equal.
			var dependancies = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
			{
				new Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(PropertyPathInfo.Create<IntercoPaymentVM, long>(e => e.ChartId), new PropertyPathInfo(typeof(IntercoChartCmp), "Owner.Id", "Cmp"), null, null, false, false),
				new Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(PropertyPathInfo.Create<IntercoPaymentVM, int>(e => e.Participants.From.Id), PropertyPathInfo.Create<Company, int>(e => e.Id), FilterOperator.Equal.ToStringEnum(), null, true, false)
			};

			toDescriptor
				.SetPropertyFilteredBy(dependancies, null)
				.SetDisabled(cmpDisabledCondition);

			var lookupPropertyPrefilter = new EntityFilterParameters();

			var acFromDescriptor = Define(e => e.Entity.Participants.AcFrom)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage)
				.SetDisabled(cmpDisabledCondition);

			// The AcFrom lookup lists only accounts whose master owner id equals the selected From
			// company id.
			var dependancies2 = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
			{
				new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(PropertyPathInfo.Create<IntercoPaymentVM, int>(e => e.Participants.From.Id), PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id), PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code)),
			};
			// After an AcFrom account is chosen, its master currency id fills both the transaction
			// currency and AcFrom's own currency. The id and text both come from Currency.Id.
			var initProperty = new List<InitializePropertyInfo>
			{
				new InitializePropertyInfo
				{
					TargetProperty = PropertyPathInfo.Create<IntercoPaymentVM, string>(e => e.Properties.TrnCcy.Id),
					SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
					SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
				},
				new InitializePropertyInfo
				{
					TargetProperty = PropertyPathInfo.Create<IntercoPaymentVM, string>(e => e.Participants.AcFrom.Master.Currency.Id),
					SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
					SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
				}

			};

			acFromDescriptor
				.SetPropertyFilteredBy(dependancies2, initProperty, null)
				.SetLookupPropertyFilters(lookupPropertyPrefilter)
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));

			// Mirrors AcFrom, but the account list is narrowed by the selected To company instead
			// of the From company.
			Define(e => e.Entity.Participants.AcTo)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage)
				.SetDisabled(cmpDisabledCondition)
				.SetLookupPropertyFilters(lookupPropertyPrefilter)
				.SetPropertyFilteredBy(
					PropertyPathInfo.Create<IntercoPaymentVM, int>(e => e.Participants.To.Id),
					PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
					PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code),
					"Equal",
					false,
					false)
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));


			// The pre-increment gives the transaction amount the next order slot. CntrvAmount is
			// passed in as its related amount.
			this.ConfigureCurrencyAmount(++order, e => e.Entity.Properties.TrnAmount, e => e.Entity.Properties.TrnCcy, null, trnSetupProvider, 1, propertyInfo, displayViewGroup, agisDimSetPage, null, null, false, false, true, false, true, e => e.Entity.Properties.CntrvAmount, null, 0);

			Define(e => e.Entity.Properties.TrnDate)
				.SetPropertyOrder(order += 1)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			// The countervalue amount takes the currency of the AcFrom account, so it is expressed
			// in the source account's currency and not the transaction currency.
			this.ConfigureCurrencyAmount(++order, e => e.Entity.Properties.CntrvAmount, e => e.Entity.Participants.AcFrom.Master.Currency, null, trnSetupProvider, 1, propertyInfo, displayViewGroup, agisDimSetPage, null, null, true, true, false, true, true, null, e => e.Entity.Properties.CntrvCcy, 0);

			order++;

			// Route and VirtualRoute are configured as hidden inputs.
			Define(e => e.Entity.Properties.Route)
				.SetPropertyOrder(order += 1)
				.SetHiddenInput(false, true)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			Define(e => e.Entity.Properties.VirtualRoute)
				.SetPropertyOrder(order += 1)
				.SetHiddenInput(false, true)
				.SetGroup(propertyInfo)
				.SetPageToGroup(displayViewGroup, agisDimSetPage);

			// order and pageIndex are passed by ref, so any fields and pages the flows step adds
			// continue the same numbering. The chart page below then follows them.
			ConfigureFlowsInformationPage(ref order, ref pageIndex, displayViewGroup);

			// ++pageIndex places the chart page after whatever page index the flows step left
			// behind.
			var chartSetPage = new Page(() => BRADEREX.GeneralSetup.BL.SR.Chart, ++pageIndex, false);

			Define(e => e.Entity.ChartModel)
				.SetPropertyOrder(order += 1)
				.SetPageToGroup(displayViewGroup, chartSetPage)
				.SetCustomDataType("IntercoChart");

			// ChartId gets no page and is set as a hidden input. It is still the first dependency
			// of the To lookup above.
			Define(e => e.Entity.ChartId)
				.SetPropertyOrder(order += 1)
				.SetHiddenInput(false, true);


			Define(e => e.Entity.VirtualAccs).SetToSkip(true);
			// VirtualAccs and the base audit properties are excluded from the form.
			SkipBaseAuditProperties();
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			base.InitializeActions(model, customAvailability);

			// Base initialization already received the model, so this check guards only the list
			// access below.
			if (model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			// The clone action is found by its Url value "Clone". If no such action is present,
			// the list is left unchanged.
			var clone = model.UserActionsList.FirstOrDefault(a => a.Url == "Clone");

			if (clone != null)
				model.UserActionsList.Remove(clone);
		}

		private static bool HasFlows(HtmlHelper html)
		{
			// Reads the model through the view's metadata for the "Entity" property and casts it
			// to IntercoPaymentVM. A model of another type makes the cast throw. Any count above
			// zero counts as having flows.
			return ((IntercoPaymentVM)html.ViewData.ModelMetadata.GetPropertyMetadata("Entity", false).Model).CashFlows.Count > 0;
		}

	}
}
