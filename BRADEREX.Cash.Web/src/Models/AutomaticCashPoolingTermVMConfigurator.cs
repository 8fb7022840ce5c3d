/*
 * Configures how the edit form for an automatic cash pooling term is laid out, grouped and
 * filtered, by registering metadata for each entity property in one override that runs after the
 * base setup. Every property goes into one page group with two pages: general information first,
 * transfer adjustments second. A shared order counter starts at 0 for the account and is
 * pre-incremented for each later property, so the order of the Define calls sets the order in
 * which properties are placed. The account and branch lookups are narrowed by the bank, branch and
 * company values already chosen on the same term.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Holds no state of its own: all form metadata comes from the single InitializeCustomDisplay
    /// override, keyed by the term view model and a long identifier.
    /// </summary>
    public class AutomaticCashPoolingTermVMConfigurator : ViewModelConfigurator<AutomaticCashPoolingTermVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // Base setup runs first, so the definitions below are applied on top of whatever it
            // registers.
            base.InitializeCustomDisplay();
            // Running display order shared by every property below; traced through, Account gets
            // 0, BankBranch 1, Bank 2 and so on up to Roundup at 18.
            int order = 0;
            PageGroup pgGeneralInfo = new PageGroup(0, true);
            // Page index counter: General info gets 0 and Transfer adjustments gets 1; unlike the
            // first page, the second is built with an extra false argument.
            int pageOrder = 0;
            Page pgGIGeneralInfo = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder);
            Page pgTransferAdjustments = new Page(() => SR.TransferAdjustments, ++pageOrder, false);
            PropertyGroup pgIdentification = new PropertyGroup(() => SR.Identification,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null)),
                null, true, true, null, true, null);

            // The account's descriptor is kept in a variable so its lookup filters can be attached
            // once the filter list is built below.
            PropertyMetadataDescriptor accountPropertyMetadata = Define<Account2Cash>(a => a.Entity.Account).SetPropertyOrder(order).SetGroup(pgIdentification).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo);
            #region [AccOwnerBranch & AccOwnerBank Lookup]

            // Each tuple pairs a value on the term (first item) with the Id path (second) and Code
            // path (third) on the looked-up account that it is matched against.
            List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> bankBranchLookupFilters = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
            bankBranchLookupFilters.Add(Tuple.Create(
                PropertyPathInfo.Create<AutomaticCashPoolingTerm, int>(e => e.BankBranch.Id),
                PropertyPathInfo.Create<Account, int>(e => e.Branch.Id),
                PropertyPathInfo.Create<Account, string>(e => e.Branch.Code)));

            // Bank filter: the term's Bank.Id is matched one level deeper, through the account's
            // Branch.Bank.
            bankBranchLookupFilters.Add(Tuple.Create(
                PropertyPathInfo.Create<AutomaticCashPoolingTerm, int>(e => e.Bank.Id),
                PropertyPathInfo.Create<Account, int>(e => e.Branch.Bank.Id),
                PropertyPathInfo.Create<Account, string>(e => e.Branch.Bank.Code)));

            // Company filter: unlike the two tuples above, the account-side paths here are typed
            // on Account2Cash and reach the owner through Master.AccOwner.
            bankBranchLookupFilters.Add(Tuple.Create(
            PropertyPathInfo.Create<AutomaticCashPoolingTerm, int>(e => e.Company.Id),
            PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code)));

            // All three filters go onto the account lookup together, and each row in the lookup
            // shows Master.Code.
            accountPropertyMetadata.SetPropertyFilteredBy(bankBranchLookupFilters)
                .SetLookupDisplayProperty<Account2Cash>(a => a.Master.Code);

            // The branch lookup narrows on the chosen bank with an "Equal" comparison; the two
            // false flags are passed positionally.
            Define<BankBranch>(e => e.Entity.BankBranch)
                .SetPropertyOrder(++order).SetGroup(pgIdentification).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetPropertyFilteredBy(PropertyPathInfo.Create<AutomaticCashPoolingTerm, int>(e => e.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, int>(e => e.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, string>(e => e.Bank.Code), "Equal", false, false)
                .SetLookupDisplayProperty<BankBranch>(e => e.Code)
                .SetDisplayName(GeneralSetup.BL.SR.Branch);

            Define<Bank>(e => e.Entity.Bank)
                .SetPropertyOrder(++order).SetGroup(pgIdentification).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetLookupDisplayProperty<Bank>(e => e.Code)
                .SetDisplayName(GeneralSetup.BL.SR.Bank);

            #region [Company & BankAccountsPool Lookup]

            Define<Company>(e => e.Entity.Company)
                .SetPropertyOrder(++order).SetGroup(pgIdentification).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetLookupDisplayProperty<Company>(e => e.Code)
                .SetDisplayName(GeneralSetup.BL.SR.Company);

            Define<BankAccountsPool>(e => e.Entity.BankAccountsPool)
                .SetPropertyOrder(++order).SetGroup(pgIdentification).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetLookupDisplayProperty<BankAccountsPool>(e => e.Code)
                .SetDisplayName(BL.SR.BankAccountsPool);
            #endregion

            #endregion
            #region [Configuration Tab]

            // Layout values 2 and 0 are passed to the responsive grid builder, the same as the
            // other responsive groups below.
            PropertyGroup pgBalanceConfiguration = new PropertyGroup(() => SR.Balance,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 2, 0),
                null, true, true, null, true, null);
            // Help text is assembled as HTML from resource strings, combining the tolerance and
            // retain explanations into one tooltip; the true passed with it goes with this markup.
            string balanceHelpText = "<strong>" + BL.SR.BalancingTolerance + "</strong><br />" + SR.BalanceToleranceTooltip
                + "<br /><br /><strong>" + BL.SR.BalanceToRetain + "</strong><br />" + SR.BalanceToRetainTooltip;
            // Defined before Currency, so it takes order 5 and Currency 6.
            Define<BalancingType>(e => e.Entity.BalancingType)
                .SetPropertyOrder(++order).SetGroup(pgBalanceConfiguration).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetEnumChoice()
                .SetHelpText(balanceHelpText, true);
            
            Define<Currency>(e => e.Entity.Currency)
                .SetPropertyOrder(++order).SetGroup(pgBalanceConfiguration).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetLookupDisplayProperty<Currency>(e => e.Description);

            #region Debit Balance Configuration

            // Debit and credit groups share the "balance-config" panel class and pass an empty
            // htmlString, so both panels are styled alike.
            PropertyGroup pgDebitBalanceConfig = new PropertyGroup(() => SR.DebitBalanceConfiguration,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null)), htmlString: string.Empty, panelCustomClass: "balance-config");

            // Shown as an enum choice with its label suppressed, so the group heading stands in
            // for the field name.
            Define<DebitAmountProvider>(e => e.Entity.DebitAmountProvider)
                .SetPropertyOrder(++order).SetGroup(pgDebitBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
                .SetEnumChoice()
                .SetLabelSupress();
            // Authorization limit is read-only on this form, with its own tooltip explaining the
            // value.
            Define<decimal>(e => e.Entity.AuthorizationLimit)
              .SetPropertyOrder(++order).SetGroup(pgDebitBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo)
              .SetReadOnly()
              .SetHelpText(SR.AuthorizationLimitTooltip, true);
            Define<decimal>(e => e.Entity.DebitTolerance)
                .SetPropertyOrder(++order).SetGroup(pgDebitBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo);
            Define<decimal>(e => e.Entity.DebitBalanceToRetain)
                .SetPropertyOrder(++order).SetGroup(pgDebitBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo);

            #endregion

            #region Credit Balance Configuration

            PropertyGroup pgCreditBalanceConfig = new PropertyGroup(() => SR.CreditBalanceConfiguration, 
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null)), htmlString: string.Empty, panelCustomClass: "balance-config");

            // Credit fields continue the same counter, taking 11 and 12 after the debit fields end
            // at 10.
            Define<decimal>(e => e.Entity.CreditTolerance)
                .SetPropertyOrder(++order).SetGroup(pgCreditBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo);
            Define<decimal>(e => e.Entity.CreditBalanceToRetain)
                .SetPropertyOrder(++order).SetGroup(pgCreditBalanceConfig).SetPageToGroup(pgGeneralInfo, pgGIGeneralInfo);
            // The combined BalanceToRetain is skipped and takes no order number; the separate
            // debit and credit retain fields above are what the form shows.
            Define<decimal>(e => e.Entity.BalanceToRetain)
                .SetToSkip();

            #endregion

            #region [Check Options Order By]

            PropertyGroup pgAdjustmentsOrder = new PropertyGroup(() => SR.AdjustmentsOrder,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 2, 0),
                null, true, true, null, true, null);
            // The ordered check options are rendered through the custom data type
            // "AutoCashPoolingTermOptions", so that name must stay the same as the one the view
            // layer looks up; this is the first property placed on the Transfer adjustments page.
            Define<IList<CheckOptions>>(e => e.Entity.CheckOptionsOrdered).SetCustomDataType("AutoCashPoolingTermOptions")
                .SetPropertyOrder(++order).SetGroup(pgAdjustmentsOrder).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments);

            #endregion

            #region [Amount Alignment]

            PropertyGroup pgAmountAlignment = new PropertyGroup(() => BL.SR.AmountsAlignment,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 2, 0),
                null, true, true, null, true, null);
            // Alignment, minimum transfer and rounding fields all go on the Transfer adjustments
            // page; the debit and credit pairs reuse the shared Debit and Credit labels and are
            // told apart only by their group heading.
            Define<decimal>(e => e.Entity.AmountAlignmentDebit)
                .SetPropertyOrder(++order).SetGroup(pgAmountAlignment).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments)
                .SetDisplayName(GeneralSetup.BL.SR.Debit);

            Define<decimal>(e => e.Entity.AmountAlignmentCredit)
                .SetPropertyOrder(++order).SetGroup(pgAmountAlignment).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments)
                .SetDisplayName(GeneralSetup.BL.SR.Credit);

            #endregion

            #region [Minimum transfer amounts]

            PropertyGroup pgMinimumTransferAmounts = new PropertyGroup(() => BL.SR.MinimumTransferAmounts,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 2, 0),
                null, true, true, null, true, null);
            // Minimum transfer amounts take orders 16 and 17, right after the alignment pair at 14
            // and 15.
            Define<decimal>(e => e.Entity.MinTrAmountDebit)
                .SetPropertyOrder(++order).SetGroup(pgMinimumTransferAmounts).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments)
                .SetDisplayName(GeneralSetup.BL.SR.Debit);

            Define<decimal>(e => e.Entity.MinTrAmountCredit)
                .SetPropertyOrder(++order).SetGroup(pgMinimumTransferAmounts).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments)
                .SetDisplayName(GeneralSetup.BL.SR.Credit);

            #endregion

            #region [Round up]

            PropertyGroup pgRoundUp = new PropertyGroup(() => BL.SR.Round,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null, 2, 0),
                null, true, true, null, true, null);
            // Roundup is the last property defined and takes order 18.
            Define<Roundup>(e => e.Entity.Roundup)
                .SetPropertyOrder(++order).SetGroup(pgRoundUp).SetPageToGroup(pgGeneralInfo, pgTransferAdjustments);

            #endregion
            #endregion
        }
    }
}
