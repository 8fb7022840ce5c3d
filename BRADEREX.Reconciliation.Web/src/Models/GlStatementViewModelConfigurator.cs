/*
 * Builds the card layout for the GL statement view model on top of the base configurator's display
 * setup. InitializeCustomDisplay registers each entity property with a display order, a property
 * group and one of two pages in a single page group. The one `order` counter runs through every
 * group, so positions follow call order across both pages. Choosing Acc narrows the Account
 * lookup, and choosing an Account fills currency, GL number and company code, which are shown
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using SR = BRADEREX.Reconciliation.Web.SR;
using TableLayoutBuilder = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.TableLayoutBuilder;

namespace BRADEREX.Reconciliation.Web.Models
{
	/// <summary>
	/// Configurator for the GL statement view model
	/// </summary>
	public class GlStatementViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<GlStatementVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs before any property here is defined.
            base.InitializeCustomDisplay();

            // Pre-incremented on each use, so Acc gets 1, Account 2 and so on up to ModifiedBy at
            // 23. Origin and UseInBalanceVal take no number.
            var order = 0;

            var pageGroup = new PageGroup(0);
            // The general page takes order 0, and ++pageOrder gives the additional page 1.
            var pageOrder = 0;
            var page = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);
            var pageAdditional = new Page(() => SR.AdditionalInfo, ++pageOrder, false);

            // Resolved once and passed to both ConfigureCurrencyAmount calls, so Amount and
            // TrnAmount turn IsDebit into a direction the same way.
            var reconciliationDirectionConverter = IocContainer.Get<IReconciliationDirectionConverter>();
            // This untitled group holds every field on the general page. The origin, balance and
            // audit groups below use 1 as the last layout argument instead of 2.
            var propertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2), string.Empty, false);

            // Acc spans three cells and shows "code - description". Its second
            // SetInitialisedProperties uses the currency Id as both source id and source text, so
            // the Id is also what is displayed.
            this.Define(e => e.Entity.Acc).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page).SetInitialisedProperties( // Initialize & Reinitialize Both ways (client <==> server)
                PropertyPathInfo.Create((GlStatementVM e) => e.GlCompanyCode), PropertyPathInfo.Create((Account2Rec e) => e.Master.AccOwner.Id), PropertyPathInfo.Create((Account2Rec e) => e.Master.AccOwner.Code)).SetInitialisedProperties( // Initialize & Reinitialize Both ways (client <==> server)
				PropertyPathInfo.Create<GlStatementVM, string>(e => e.Account.Master.Currency.Id), PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id), PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id)) // Getting lookup display
		.SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Code), PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Description))
				.SetJSfileStd("glStatementCard", CardMode.Edit);

            // The Account lookup only lists GlAccount2Rec rows whose Account.Id equals the chosen
            // Acc.Id. Picking one copies three values into the view model, each with an id source
            // and a text source.
            this.Define(e => e.Entity.Account).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page)
				.SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
												{
													Tuple.Create(PropertyPathInfo.Create((GlStatementVM e) => e.Acc.Id), PropertyPathInfo.Create((GlAccount2Rec e) => e.Account.Id), PropertyPathInfo.Create((GlAccount2Rec e) => e.Account.Master.Description))
												},
												new List<InitializePropertyInfo>
												{
													new InitializePropertyInfo
															{
																	// For currency both sources are the currency Id. For
																	// GlNumber and GlCompanyCode the id comes from
																	// Master.Id and the text from Master.GlNumber or
																	// Master.AccOwner.Code. For example, an account with
																	// GlNumber "4000" sets GlNumber to "4000".
																	TargetProperty = PropertyPathInfo.Create((GlStatementVM e) => e.Account.Master.Currency.Id),
																	SourceIdProperty = PropertyPathInfo.Create((GlAccount2Rec e) => e.Master.Currency.Id),
																	SourceTextProperty = PropertyPathInfo.Create((GlAccount2Rec e) => e.Master.Currency.Id),
															},
													new InitializePropertyInfo
															{
																	TargetProperty = PropertyPathInfo.Create<GlStatementVM, string>(e => e.GlNumber),
																	SourceIdProperty = PropertyPathInfo.Create<GlAccount2Rec, long>(e => e.Master.Id),
																	SourceTextProperty = PropertyPathInfo.Create<GlAccount2Rec, string>(e => e.Master.GlNumber),
															},
													new InitializePropertyInfo
															{
																	TargetProperty = PropertyPathInfo.Create<GlStatementVM, string>(e => e.GlCompanyCode),
																	SourceIdProperty = PropertyPathInfo.Create<GlAccount2Rec, long>(e => e.Master.Id),
																	SourceTextProperty = PropertyPathInfo.Create<GlAccount2Rec, string>(e => e.Master.AccOwner.Code),
															}
												}, "{0} - {1}", new[] { PropertyPathInfo.Create((GlAccount2Rec e) => e.Account.Master.Code).PropertyPath_AsFieldName,
																									PropertyPathInfo.Create((GlAccount2Rec e) => e.Account.Master.Description).PropertyPath_AsFieldName })
				.SetLookupDisplayProperty("{0} - {1}", new PropertyPathInfo((Expression<Func<GlAccount2Rec, string>>)(e => e.Master.Code)), new PropertyPathInfo((Expression<Func<GlAccount2Rec, string>>)(e => e.Master.Description)));

            // GlTp joins code and description with a space, unlike the "{0} - {1}" format of the
            // account lookups.
            this.Define(e => e.Entity.GlTp).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page).SetLookupDisplayProperty<GlType>("{0} {1}", e => e.Code, e => e.Description);

            // GlNumber and GlCompanyCode are filled by the Account selection above, so the user
            // cannot edit them here.
            this.Define(e => e.Entity.GlNumber).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page).SetReadOnly();
            this.Define(e => e.Entity.GlCompanyCode).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page).SetReadOnly();
            // Amount takes order 6 and reads its currency from the selected account's master
            // currency, with its direction taken from IsDebit through the converter.
            this.ConfigureCurrencyAmount(++order, e => e.Entity.Amount, e => e.Entity.Account.Master.Currency, e => e.Entity.IsDebit, reconciliationDirectionConverter, 1, propertyGroup, pageGroup, page, isAmountReadOnly: true);
			this.Define(e => e.Entity.TrnDate).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page);
			// TrnAmount, order 8, shares IsDebit with Amount but uses its own TrnCurrency, so the
			// two amounts can show different currencies with the same direction.
			this.ConfigureCurrencyAmount(++order, e => e.Entity.TrnAmount, e => e.Entity.TrnCurrency, e => e.Entity.IsDebit, reconciliationDirectionConverter, 1, propertyGroup, pageGroup, page, isAmountReadOnly: true);
			this.Define(e => e.Entity.ValueDate).SetPropertyOrder(++order).SetGroup(propertyGroup).SetPageToGroup(pageGroup, page);

            this.Define(e => e.Entity.Description).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page);
            this.Define(e => e.Entity.ChequeNB).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page);
            this.Define(e => e.Entity.VoucherNB).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page);
            this.Define(e => e.Entity.DocumentNB).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page);
            // RecState is shown at order 14 but disabled.
            this.Define(e => e.Entity.RecState).SetPropertyOrder(++order).SetGroup(propertyGroup).SetTableColspan(3).SetPageToGroup(pageGroup, page).SetDisabled();

            // Do not display Results
            this.Define(e => e.Entity.Results).SetToSkip();

            // The first of three titled groups on the additional page, each with a one-argument
            // table layout.
            var originGroup = new PropertyGroup(() => BRADEREX.Reconciliation.BL.SR.Origin, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1), string.Empty, true);

            // Origin is placed on the additional page with no order or group; its Id and
            // Description below carry the order numbers 15 and 16.
            this.DefineOrdered(e => e.Entity.Origin).SetPageToGroup(pageGroup,pageAdditional);
            // The Id is kept as a hidden input while Description beside it is shown disabled.
            this.DefineOrdered(e => e.Entity.Origin.Id).SetPropertyOrder(++order).SetGroup(originGroup).SetPageToGroup(pageGroup,pageAdditional).SetHiddenInput(false, true);
            this.DefineOrdered(e => e.Entity.Origin.Description).SetPropertyOrder(++order).SetGroup(originGroup).SetPageToGroup(pageGroup, pageAdditional).SetDisabled();
            // OriginFlags is rendered as a flags enum and is read-only.
            this.DefineOrdered(e => e.Entity.OriginFlags).SetPropertyOrder(++order).SetGroup(originGroup).SetPageToGroup(pageGroup, pageAdditional).SetFlagsEnum(true, false, 0, true, true).SetDisabled();
            this.DefineOrdered(e => e.Entity.ExternalRef).SetPropertyOrder(++order).SetGroup(originGroup).SetPageToGroup(pageGroup, pageAdditional);
            // Description2 uses Define rather than DefineOrdered but still takes order 19 in the
            // Origin group.
            this.Define(e => e.Entity.Description2).SetPropertyOrder(++order).SetGroup(originGroup).SetPageToGroup(pageGroup, pageAdditional);

            var balanceGroup = new PropertyGroup(() => MiroLin.Web.SR.Balances, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1), string.Empty, true);

            // UseInBalanceVal gets only the hidden-input setting, with no order, group or page.
            // UseInBalanceTrn is the only field shown in the Balances group.
            this.Define(e => e.Entity.UseInBalanceVal).SetHiddenInput(false, true);
            this.Define(e => e.Entity.UseInBalanceTrn).SetPropertyOrder(++order).SetGroup(balanceGroup).SetPageToGroup(pageGroup, pageAdditional).SetDisabled();

            var auditGroup = new PropertyGroup(() => SR.Audit, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1), string.Empty, true);

            // The audit fields take orders 21 to 23, all disabled, and close the additional page.
            this.Define(e => e.Entity.CreationDateTime).SetPropertyOrder(++order).SetGroup(auditGroup).SetPageToGroup(pageGroup, pageAdditional).SetDisabled();
            this.Define(e => e.Entity.ModificationDateTime).SetPropertyOrder(++order).SetGroup(auditGroup).SetPageToGroup(pageGroup, pageAdditional).SetDisabled();
            this.Define(e => e.Entity.ModifiedBy).SetPropertyOrder(++order).SetGroup(auditGroup).SetPageToGroup(pageGroup, pageAdditional).SetDisabled();
        }
    }
}
