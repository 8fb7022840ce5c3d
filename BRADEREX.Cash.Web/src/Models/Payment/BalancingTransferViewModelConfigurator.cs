/*
 * Sets up the balancing transfer card: its action buttons, the order of its pages and fields, how
 * the participant lookups depend on each other, and how amounts, rates and the intercompany page
 * are shown. ConfigureDisplay builds the pages in a fixed order and passes two shared counters by
 * ref to every page method. The property counter i and the page index pi therefore keep growing
 * across pages. Choosing a debit or credit account fills a hidden filter id, and that id then
 * limits the matching bank account identifier lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.Cash.Web.Models.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;


namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// The generic arguments bind the shared payment transfer base to balancing transfer types,
    /// with Account2Cash as the account lookup type and BankAccountIdentifierC as the identifier
    /// lookup type.
    /// </summary>
    [DefaultViewModelConfigurator]
    public class BalancingTransferViewModelConfigurator :
		PaymentTransferBaseVMConfigurator<
		BalancingTransfer,
        BalancingTransferVM,
		BalancingTransferParticipants,
            BalancingTransferProperties,
			AccountBaseCompany,
			Account2Cash,
			BankAccountIdentifierC>
    {
		/// <summary>
		/// Always reports the Balancing category to the base configurator.
		/// </summary>
		protected override CashTransactionCategory GetCashTransactionCategory() 
        {
			return CashTransactionCategory.Balancing;
		}

        /// <summary>
        /// The card caption is built from the entity's general-info transaction number.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
			return GetCaptionIdFromEntity (x => x.Entity.GeneralInfo.TrnNumber, entity);
        }

        /// <summary>
        /// ініціалізація кнопок діалського меню
        /// </summary>
        /// <param name="model">модель</param>
		/// <param name="customAvailability">кастомная точки доступности</param>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
			// Checked before the base call, so neither the base nor the template action ever
			// receives a null model.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

            //кнопка збереження шаблону
            base.InitializeActions(model, customAvailability);
            // Added after the base actions, so Save as template follows them. The lambda selects
            // the controller's SaveAsTemplate action. Both dialog buttons name script handlers in
            // the balancing transfer card's module data: OK runs saveTemplate and Cancel runs
            // saveTemplateForm.
            model
                .AddCardAction<BalancingTransferController>(c => c.SaveAsTemplate(null, null, null, false, false, false, false))
                .SetDisplayText(() => MiroLin.Web.SR.SaveAsTemplate)
                .SetDialogChoosing(true, true)
                .SetDialogTitle(() => MiroLin.Web.SR.SaveAsTemplate)
                .SetDialogButton(() => MiroLin.Web.SR.Ok, false, "braderex.moduleData[\"braderex.balancingTransferCard\"].saveTemplate")
                .SetDialogButton(() => MiroLin.Web.SR.Cancel, false, "braderex.moduleData[\"braderex.balancingTransferCard\"].saveTemplateForm")
                .SetPrimaryCardButton(true, true, "btn-secondary");
        }

		/// <summary>
		/// The base display is set up first, then this card's layout, and last the template
		/// dialogue properties keyed by long.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			ConfigureDisplay();
			this.SetTemplateDialogueProperties<BalancingTransferVM, long>();
		}

        protected override void ConfigureDisplay()
        {
            // i orders properties across all pages, pi numbers the pages, and every page goes into
            // page group 0.
            int i = 0;
	        var pageGroup = new PageGroup(0);
			var pi = 0;
	        this.ConfigureGeneralInformationPage(ref i, ref pi, pageGroup);
	        this.ConfigureFlowsInformationPage(ref i, ref pi, pageGroup);
			this.ConfigureAuditPage(ref i, ref pi, pageGroup);
			// The setup page is added only when an existing transfer is edited, not when a new one
			// is inserted.
			if (!this.IsForInsert)
			{
				this.ConfigureSetupPage(ref i, ref pi, pageGroup);	
			}
			// The intercompany page takes whatever page index pi holds at this point, so its
			// position depends on whether the setup page was added.
			this.ConfigureIntercoPage(ref i, ref pi, pageGroup);
	        // Hidden inputs and skipped properties are set after all the visible pages.
	        this.ConfigureHiddenInputs();
	        this.ConfigurePropertiesToSkip();
        }

		protected override void InitializeParticipants(ref int i, PageGroup pageGroup, Page page)
		{
			// This filter is shared by both account lookups and offers only accounts whose master
			// has a non-null branch code.
			var participantActivityFilters = new EntityFilterParameters();

			participantActivityFilters.AddFilter(
				new PropertyPathInfo(typeof(Account2Cash), "Master.Branch.Code"),
				FilterOperator.NotNull);

			var participantsGroup = new PropertyGroup(() => SR.Participants);

			// The participants container is placed on the page without a group, ahead of its
			// members.
			this.Define(e => e.Entity.Participants)
				.SetPropertyOrder(i++)
				.SetPageToGroup(pageGroup, page);

			// When a debit account is picked, its master currency is copied into the debit account
			// currency field and into the transaction currency. Its master id goes into
			// DebIDFilterId, which later limits the debit identifier lookup. Accounts are listed
			// by master code.
			this.Define(e => e.Entity.Participants.AccToDb)
				.SetPropertyOrder(i++)
				.SetGroup(participantsGroup)
				.SetPageToGroup(pageGroup, page)
				.SetInitialisedProperties(new List<InitializePropertyInfo>
				{
					new InitializePropertyInfo
					{
						// The id and the display text both come from the currency Id.
						TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, string>(e => e.Participants.AccToDb.Master.Currency.Id),
						SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
						SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
					},
					new InitializePropertyInfo
					{
						TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, string>(e => e.TrnCcy.Id),
						SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
						SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
					},
					new InitializePropertyInfo
					{
						TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, long?>(e => e.DebIDFilterId),
						SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id),
						SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id)
					}
				})
				.SetLookupPropertyFilters(participantActivityFilters)
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));

			// The credit account lookup is filtered against the selected debit account's Id with
			// the Equal operator. When a credit account is picked, its currency and master id are
			// copied into the credit-side fields.
			this.Define(e => e.Entity.Participants.AccToCr)
				.SetPropertyOrder(i++)
				.SetGroup(participantsGroup)
				.SetPageToGroup(pageGroup, page)
				.SetPropertyFilteredBy(
					new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
					{
						new Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>(
						PropertyPathInfo.Create<BalancingTransferVM, long>(e => e.Participants.AccToDb.Id),
						PropertyPathInfo.Create<Account2Cash, long>(e => e.Id),
						FilterOperator.Equal.ToStringEnum(), null, true, false)
					},
					new List<InitializePropertyInfo>
					{
						new InitializePropertyInfo
						{
							// The credit account's master id goes into CreIDFilterId, which then
							// drives the credit identifier lookup.
							TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, string>(e => e.Participants.AccToCr.Master.Currency.Id),
							SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
							SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id)
						},
						new InitializePropertyInfo
						{
							TargetProperty = PropertyPathInfo.Create<BalancingTransferVM, long?>(e => e.CreIDFilterId),
							SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id),
							SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id)
						}
					})
				.SetLookupPropertyFilters(participantActivityFilters)
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));

			// The debit identifier lookup lists only identifiers whose Owner.Id equals
			// DebIDFilterId and whose Main flag equals true, written as an invariant string. For
			// example, choosing a debit account with master id 7 sets DebIDFilterId to 7, so only
			// main identifiers owned by 7 are offered, shown by Value.
			this.Define(e => e.Entity.Participants.DebID)
				.SetPropertyOrder(i++)
				.SetGroup(participantsGroup)
				.SetPageToGroup(pageGroup, page)
				.SetPropertyFilteredBy(PropertyPathInfo.Create<BalancingTransferVM, long?>(e => e.DebIDFilterId), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id))
				.SetLookupPropertyFilters(new EntityFilterParametersBuilder<BankAccountIdentifierC, long>().Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant()))
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierC, string>>)(e => e.Value)));

			// Mirrors the debit identifier, using CreIDFilterId set by the credit account.
			this.Define(e => e.Entity.Participants.CreID)
				.SetPropertyOrder(i++)
				.SetGroup(participantsGroup)
				.SetPageToGroup(pageGroup, page)
				.SetPropertyFilteredBy(PropertyPathInfo.Create<BalancingTransferVM, long?>(e => e.CreIDFilterId), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id))
				.SetLookupPropertyFilters(new EntityFilterParametersBuilder<BankAccountIdentifierC, long>().Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant()))
				.SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierC, string>>)(e => e.Value)));

			// The credit account currency is shown as a field of its own in the participants
			// group, after the identifiers.
			this.Define(e => e.Entity.Participants.AccToCr.Master.Currency.Id)
				.SetPropertyOrder(i++)
				.SetGroup(participantsGroup)
				.SetPageToGroup(pageGroup, page);
        }

        protected override void InitializeProperties(ref int i, PageGroup pageGroup, Page page)
		{
			var transferGroup = new PropertyGroup(() => SR.Transfer);
            // The direction converter is resolved once and shared by all three amount fields.
            var trxDirectionConverter = IocContainer.Get<ICashDirectionConverter>();

            // The transaction amount is tied to its currency, debit flag and direction.
            this.ConfigureCurrencyAmount(i++,
                e => e.Entity.TrnAmount,
                e => e.Entity.TrnCcy,
                e => e.Entity.TrnIsDebit,
                e => e.Entity.TrnDirection,
                trxDirectionConverter,
                categoryGoup: transferGroup,
                pageGroup: pageGroup,
                page: page);
            
			this.Define(e => e.Entity.TrnDate)
				.SetPropertyOrder(i++)
                .SetGroup(transferGroup)
				.SetPageToGroup(pageGroup, page);

		    // The debit countervalue uses the debit account's currency. That currency is
		    // read-only, while the amount stays editable.
		    this.ConfigureCurrencyAmount(i++,
		        e => e.Entity.CntrvAmount,
		        e => e.Entity.Participants.AccToDb.Master.Currency,
		        e => e.Entity.CntrvIsDebit,
		        e => e.Entity.CntrvDirection,
		        trxDirectionConverter,
		        categoryGoup: transferGroup,
		        pageGroup: pageGroup,
		        page: page,
		        isAmountReadOnly: false,
		        currencyReadOnly: true);
            
            // Same as the debit countervalue, but for the credit side, using the credit account's
            // currency and the Cre-suffixed flag and direction.
            this.ConfigureCurrencyAmount(i++,
                e => e.Entity.CntrvAmountCre,
                e => e.Entity.Participants.AccToCr.Master.Currency,
                e => e.Entity.CntrvIsDebitCre,
                e => e.Entity.CntrvDirectionCre,
                trxDirectionConverter,
                categoryGoup: transferGroup,
                pageGroup: pageGroup,
                page: page,
                isAmountReadOnly: false,
                currencyReadOnly: true);

            // The extra attributes are added to any existing ones and bind the rate input to
            // TrnAmount_RateValue.
            this.Define(e => e.Entity.AppliedRate)
                .SetAdditionalHtmlAttributes(new { data_value_update = "true", data_bind = "value:TrnAmount_RateValue" }, AdditionType.AddToExisting)
                .SetPropertyOrder(i++)
                .SetGroup(transferGroup)
                .SetPageToGroup(pageGroup, page);
            
		    // The i++ argument is evaluated before Define, so the quotation place takes the next
		    // order number. The quotation place links the transaction amount and currency to the
		    // debit countervalue and debit account currency, using the transfer date, debit
		    // account, rate date and debit flag. The credit countervalue is not passed here.
		    this.ConfigureQuotationPlaceWithAmounts(i++,
                this.Define(e => e.Entity.QP),
		        e => e.Entity.TrnAmount,
		        e => e.Entity.TrnCcy,
		        e => e.Entity.CntrvAmount,
		        e => e.Entity.Participants.AccToDb.Master.Currency,
		        e => e.Entity.TrnDate,
		        e => e.Entity.Participants.AccToDb,
		        e => e.Entity.QP,
		        e => e.Entity.RateDate,
		        e => e.Entity.CntrvIsDebit,
                categoryGoup: transferGroup,
                pageGroup: pageGroup,
                page: page);
		}

	    /// <summary>
	    /// Creates its own page from pi++ and a caption-less group with a responsive grid layout.
	    /// </summary>
	    protected virtual void ConfigureIntercoPage(ref int i, ref int pi, PageGroup pageGroup)
	    {
            var intercompanyPage = new Page(() => Cash.BL.SR.Intercompany, pi++);
            var pg = new PropertyGroup(null, new ResponsiveGridLayoutBuilder());
            this.Define(e => e.Entity.CreateInterco)
                .SetPropertyOrder(i++)
                .SetGroup(pg)
                .SetPageToGroup(pageGroup, intercompanyPage);

            // The chart model is drawn with the IntercoChart custom data type.
            this.Define(e => e.Entity.ChartModel)
                .SetPropertyOrder(i++)
                .SetGroup(pg)
                .SetPageToGroup(pageGroup, intercompanyPage)
                .SetCustomDataType("IntercoChart");

	        // Route and VirtualRoute are not shown but are rendered as hidden inputs, so their
	        // values stay in the form.
	        this.Define(e => e.Entity.Route)
	            .SetHiddenInput();

	        this.Define(e => e.Entity.VirtualRoute)
				.SetHiddenInput();

	        // VirtualAccs is excluded entirely rather than hidden.
	        this.Define(e => e.Entity.VirtualAccs).
                SetToSkip(true);
		}

		protected override void InitializeAdditionalInfo(ref int i, PageGroup pageGroup, Page page, PropertyGroup propertyGroup)
		{
			// Purpose is defined before the base additional info, so it gets a lower order number
			// than the base fields.
			this.Define(e => e.Entity.Purpose)
				.SetPropertyOrder(i++)
				.SetGroup(propertyGroup)
				.SetPageToGroup(pageGroup, page);

			base.InitializeAdditionalInfo(ref i, pageGroup, page, propertyGroup);
		}

	        public static IDictionary<string, string> GetIdentifierForBatchUpdate()
	        {
	            // Transaction number and description are the identifying fields for batch update,
	            // each with a null value in the map.
	            return GetIdentifierForBatchUpdate(new Dictionary<Expression<PropertyFunc>, string>
	            {
	                {e => e.Entity.GeneralInfo.TrnNumber, null},
	                {e => e.Entity.GeneralInfo.Description, null}
	            });
	        }
    }
}
