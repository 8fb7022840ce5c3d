/*
 * Configures how a bank file statement entry view model is shown and edited on a card, and which
 * actions that card offers. InitializeCustomDisplay builds one page group holding three pages
 * (main, additional info, details). It creates titled property groups and attaches each entity
 * property to a group and a page through chained Define calls; a few raw properties are skipped or
 * hidden instead. The nested EntryDetails collection appears as an editable table on the details
 * page, and its per-row fields are declared by projecting each detail item inside Define.
 * InitializeActions adds a posting action bound to the entry controller and moves the action panel
 * to the bottom.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BLSR = BRADEREX.GeneralSetup.BL.SR;
using SR = BRADEREX.GeneralSetup.Web.SR;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Bound to BnkFileStatementEntryVM with a long key. It overrides two hooks of the base
    /// configurator and declares no fields, so every page, group and converter used for layout is a
    /// local created anew on each call of the display hook.
    /// </summary>
    public class BnkFileStatementEntryViewModelConfigurator : ViewModelConfigurator<BnkFileStatementEntryVM, long>
    {
        /// <summary>
        /// Display setup runs in one pass: pages first, then each property group followed by the
        /// Define calls that fill it. A group or page must exist as a local before any Define chain
        /// refers to it, which is why each group variable is declared just above its first use.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base configuration is applied before any of the definitions below, so settings
            // made here come after whatever the base class set up.
            base.InitializeCustomDisplay();
            // Resolved once from the container and handed only to the currency amount template
            // below; no other definition in this method uses it.
            var directionConverter = IocContainer.Get<IDefaultDirectionConverter>();

            // Every SetPageToGroup call in this method passes this same page group, so all three
            // pages belong to one shared container rather than to separate ones.
            var pgMainContent = new PageGroup();

            // The counter gives each page its position through pre-increment: pgMain gets 0,
            // ++pagesCount makes pgAdditionalInfo 1, and the next ++pagesCount makes pgDetails 2.
            // Adding a page between them means inserting another ++pagesCount at the right spot so
            // later indexes shift.
            int pagesCount = 0;
            var pgMain = new Page(() => SR.Main, pagesCount);
            var pgAdditionalInfo = new Page(() => BLSR.AdditionalInfo, ++pagesCount);
            var pgDetails = new Page(() => SR.Details, ++pagesCount);

            // Each group gets its own new TableLayoutBuilder wrapping a new
            // PropertiesLayoutBuilder; builders are not shared between groups anywhere in this
            // method. The group title is passed as a lambda, so the resource string is read when
            // the title is needed, not here.
            var generalGroup = new PropertyGroup(() => BLSR.BnkFileStatementEntry, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // The payment information id spans three table columns, unlike most general fields
            // that keep the default span.
            Define(e => e.Entity.PaymentInformationId)
                .SetGroup(generalGroup)
                .SetTableColspan(3)
                .SetPageToGroup(pgMainContent, pgMain);
            // The amount is configured through a shared template instead of a plain Define. It
            // receives the underscore-prefixed amount, currency and debit-flag members together
            // with the direction converter, is placed in the general group on the main page, and
            // takes BLSR.Amount as its resource text. The public Amount, Currency and
            // CreditIndicator members are skipped further down, so the amount reaches the card
            // only through this template.
            PropertyTemplates.ConfigureCurrencyAmount(this, GetIndex(),
                e => e.Entity._Amount,
                e => e.Entity._Currency,
                e => e.Entity._IsDebit,
                directionConverter,
                1,
                generalGroup, pgMainContent, pgMain,
                BLSR.Amount, null);
            // From here through AccountServicerReference2 each field keeps the default column span
            // and lands in the general group on the main page; only the chain of group and page
            // calls is set.
            Define(e => e.Entity.ReversalIndicator)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.BookingDateTime)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.ValueDateTime)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.BankTransactionCode)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.BankTransactionFamilyCode)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.BankTransactionSubFamilyCode)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.BankTransactionLocalCode)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.AdditionalInformation)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.Subjecttofees)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.AccountServicerReference)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.NumberOfTransactions)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.AccountServicerReference2)
                .SetGroup(generalGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            // The last general field spans three columns, giving the free-text transaction
            // information a full row.
            Define(e => e.Entity.AdditionalTransactionInfo)
                .SetGroup(generalGroup)
                .SetTableColspan(3)
                .SetPageToGroup(pgMainContent, pgMain);

            // The import group takes its title from the shared MiroLin.Web.SR resources rather
            // than this project's SR, and holds the bookkeeping fields of the import on the main
            // page.
            var importGroup = new PropertyGroup(() => MiroLin.Web.SR.Import, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // All four import fields are marked disabled, so they are displayed but not editable
            // on the card.
            Define(e => e.Entity.StatementEntryId)
                .SetDisabled(true)
                .SetGroup(importGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.CreationDateTime)
                .SetDisabled(true)
                .SetGroup(importGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            Define(e => e.Entity.ModificationDateTime)
                .SetDisabled(true)
                .SetGroup(importGroup)
                .SetPageToGroup(pgMainContent, pgMain);
            // The import log is disabled like the other import fields and also gets the
            // MultilineText data type, so it renders as a multi-line text area.
            Define(e => e.Entity.ImportLog)
                .SetDisabled(true)
                .SetDataType(DataType.MultilineText)
                .SetGroup(importGroup)
                .SetPageToGroup(pgMainContent, pgMain);

            // The parent statement link is kept as a hidden input with no group or page, so it is
            // carried in the form without being shown.
            Define(e => e.Entity.ParentStatement)
                 .SetHiddenInput();

            // These three public members are skipped; the same amount, currency and debit side are
            // already shown through the underscore-prefixed members given to the currency amount
            // template above.
            Define(e => e.Entity.Amount)
                .SetToSkip();
            Define(e => e.Entity.Currency)
                  .SetToSkip();
            Define(e => e.Entity.CreditIndicator)
                .SetToSkip();

            // This group reuses BLSR.AdditionalInfo, the same resource text as the second page, so
            // group and page carry the same caption.
            var groupPropertyGrouping = new PropertyGroup(() => BLSR.AdditionalInfo, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // The six additional information fields each span three columns, so each takes a full
            // row on the additional info page.
            Define(e => e.Entity.AdditionalInformation1)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);
            Define(e => e.Entity.AdditionalInformation2)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);
            Define(e => e.Entity.AdditionalInformation3)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);
            Define(e => e.Entity.AdditionalInformation4)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);
            Define(e => e.Entity.AdditionalInformation5)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);
            Define(e => e.Entity.AdditionalInformation6)
                .SetTableColspan(3)
                .SetGroup(groupPropertyGrouping)
                .SetPageToGroup(pgMainContent, pgAdditionalInfo);

            // The details group is created with a null title, so the entry details table is placed
            // without a group caption.
            var groupDetails = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // EntryDetails is rendered as a table on the details page. The CRUD rights combine
            // three flags with a bitwise OR (CanAdd | CanDelete | CanEdit), so all three
            // operations are granted together; removing one flag from the OR withdraws only that
            // right.
            Define(e => e.Entity.EntryDetails)
                .SetCustomType(CustomType.Table)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete | TableCRUDRightsAttribute.CRUDRights.CanEdit)
                .SetGroup(groupDetails)
                .SetPageToGroup(pgMainContent, pgDetails);

            var groupTransaction = new PropertyGroup(() => SR.Transaction, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // From here on, each Define projects one member of every detail item via Select, which
            // is how the per-row fields of the EntryDetails table are declared. All of them go to
            // the details page, grouped by topic.
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructionId))
                .SetGroup(groupTransaction)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.EndToEndId))
                .SetGroup(groupTransaction)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionId))
                .SetGroup(groupTransaction)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.MandateId))
                .SetGroup(groupTransaction)
                .SetPageToGroup(pgMainContent, pgDetails);
            // The check number spans three columns and closes the transaction group; the creditor
            // and interest-and-tax groups likewise end on a three-column field.
            Define(e => e.Entity.EntryDetails.Select(t => t.CheckNumber))
                .SetTableColspan(3)
                .SetGroup(groupTransaction)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The instructed amount group has eight fields: the amount, its currency, source,
            // target and unit currencies, the exchange rate, the exchange contract id and the
            // quotation date.
            var grpInstructedAmount = new PropertyGroup(() => SR.InstructedAmount, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmount))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountCurrency))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountSourceCurrency))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountTargetCurrency))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountUnitCurrency))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountExchangeRate))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountExchContractId))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InstructedAmountQuotationDate))
                .SetGroup(grpInstructedAmount)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The transaction amount group mirrors the instructed amount group, with six fields:
            // amount, currency, source, target and unit currencies and the exchange rate, but no
            // contract id or quotation date.
            var grpTransactionAmount = new PropertyGroup(() => BLSR.TransactionAmount, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmount))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmountCurrency))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmountSrcCurrency))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmountTrgtCurrency))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmountUnitCurrency))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TransactionAmountExchangeRate))
                .SetGroup(grpTransactionAmount)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The counter value amount group has the same six-field layout as the transaction
            // amount group.
            var grpCounterValueAmount = new PropertyGroup(() => BLSR.CounterValueAmount, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmount))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmountCurrency))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmountSrcCurrency))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmountTrgtCurrency))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmountUnitCurrency))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CounterValueAmountExchangeRate))
                .SetGroup(grpCounterValueAmount)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The charges group gathers the charge amount, its currency and credit indicator, and
            // the charge id, issuer and bearer.
            var grpCharges = new PropertyGroup(() => SR.Charges, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesAmount))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesAmountCurrency))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesCreditIndicator))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesId))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesIssuer))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ChargesBearer))
                .SetGroup(grpCharges)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The debtor group holds ten fields: name, address, id, code, account and account id
            // for the debtor, then name, address, id and code for the ultimate debtor.
            var grpDebtor = new PropertyGroup(() => SR.Debtor, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorName))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorAddress))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorId))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorCode))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorAccount))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.DebtorAccountId))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateDebtorName))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateDebtorAddress))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateDebtorId))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateDebtorCode))
                .SetGroup(grpDebtor)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The creditor group holds eleven fields. It matches the debtor layout and adds
            // UltimateCreditorAnyBIC, and its last field spans three columns.
            var grpCreditor = new PropertyGroup(() => SR.Creditor, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorName))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorAddress))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorId))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorCode))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorAccount))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.CreditorAccountId))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateCreditorName))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateCreditorAddress))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateCreditorAnyBIC))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateCreditorId))
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.UltimateCreditorCode))
                .SetTableColspan(3)
                .SetGroup(grpCreditor)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The interest and tax group lists nine fields: a combined interest-and-tax amount,
            // the interest amount, currency and credit indicator, then tax amount, type, rate,
            // base amount and total amount.
            var grpInterestAndTax = new PropertyGroup(() => SR.InterestAndTax, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.InterestAndTaxAmount))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InterestAmount))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InterestAmountCurrency))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.InterestCreditIndicator))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TaxAmount))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TaxType))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TaxRate))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.TaxBaseAmount))
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);
            // The tax total spans three columns and ends the interest and tax group.
            Define(e => e.Entity.EntryDetails.Select(t => t.TaxTotalAmount))
                .SetTableColspan(3)
                .SetGroup(grpInterestAndTax)
                .SetPageToGroup(pgMainContent, pgDetails);

            // The miscellaneous group takes the purpose code, the two remittance information
            // fields and the three return information fields.
            var grpMiscellaneous = new PropertyGroup(() => SR.Miscellaneous, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.EntryDetails.Select(t => t.PurposeCode))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.RemittanceInformation))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.RemittanceInformationRef))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ReturnInformationCode))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ReturnInformationAnyBIC))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);
            Define(e => e.Entity.EntryDetails.Select(t => t.ReturnInformationReasonCode))
                .SetGroup(grpMiscellaneous)
                .SetPageToGroup(pgMainContent, pgDetails);

            // Each detail's Owner member is skipped, so it is not rendered as a column of the
            // details table.
            Define(e => e.Entity.EntryDetails.Select(t => t.Owner))
                .SetToSkip();
            // The detail Id is kept as a hidden input rather than skipped, so each row still
            // carries its id in the rendered form without showing it.
            Define(e => e.Entity.EntryDetails.Select(t => t.Id))
                .SetHiddenInput();
        }

        /// <summary>
        /// Adds the card actions. The base actions are registered first; then one posting action is
        /// added, and finally the panel placement is set for the whole model.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check runs before the base call, so a null model fails here with an
            // ArgumentNullException naming the parameter, before any base action work runs.
            if (model == null) { throw new ArgumentNullException(nameof(model)); }

            // customAvailability is forwarded unchanged by name, so base actions see the same
            // availability value this override received.
            base.InitializeActions(model, customAvailability: customAvailability);

            // The action is tied to PostSingle on BnkFileStatementEntryController through an
            // expression together with the actions controller type, namespace and name. It is
            // filed under the Posting subgroup, given the PostFileEntry dialog title, tagged with
            // a dlg-import-type attribute whose value is ENTRY, wired to the onPosting client
            // function found in braderex.moduleData under braderex.actions, and styled with the
            // action-emphasize class.
            model.AddCardAction<BnkFileStatementEntryController>(
                    c => c.PostSingle(0L, false, false),
                    ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetSubGroupName(() => SR.Posting)
                .SetDialogTitle(() => SR.PostFileEntry)
                .SetActionHtmlAttributes(new System.Collections.Generic.Dictionary<string, string>
                {
                    { "dlg-import-type", "ENTRY" },
                })
                .SetClientFunction("braderex.moduleData[\"braderex.actions\"].onPosting")
                .SetActionHtmlClasses("action-emphasize");
            // The panel placement is set on the model after the posting action has been added,
            // moving the whole action panel to the bottom of the card.
            model.SetPanelPlacement(ActionPanelPlacement.Bottom);
        }
    }
}
