/*
 * Sets up the card view for the bank contract term view model, keyed by long. It covers both the
 * action panel and the layout of every entity property. InitializeActions extends the base card
 * actions with a delete action on editable cards. InitializeCustomDisplay runs the base display
 * setup and then ConfigureProperties, which assigns each property a display order, a property
 * group and one of two pages under a single shared page group. Filter tuples on the account and
 * branch lookups tie their choices to the bank, branch and company chosen on the same term.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Collections.Generic;
using System;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models
{
    public class BankContractTermViewModelConfigurator : ViewModelConfigurator<BankContractTermVM, long>
    {
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check comes before the base call, so the base implementation never receives
            // a null model.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The top placement is set after the base call, so it is the last placement written by
            // this method.
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Top);

            // Read-only cards stop here with only the base actions; the delete action below is
            // never added to them.
            if (IsReadOnly)
            {
                return;
            }

            // The lambda names the DeleteSingle action of a Guid-keyed edit controller, and
            // default(Guid) only fills its parameter slot. The flag combination makes the action
            // available in both Edit and View modes.
            model
                .AddCardAction<IBaseEditController<Guid>>(c => c.DeleteSingle(default(Guid)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName, true).SetAvailabilityMode(MiroLin.Web.UserActionMode.Edit | MiroLin.Web.UserActionMode.View);
        }

        /// <summary>
        /// Base display setup runs first, so the property definitions below are applied after it.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            ConfigureProperties();
        }

        /// <summary>
        /// One running counter orders all 38 properties across both pages: Account gets 0,
        /// BankBranch 1, Bank 2 and Company 3, and so on down to PaymentEndOf at 37. Inserting a
        /// Define shifts the order of everything after it.
        /// </summary>
        void ConfigureProperties()
        {
            // Every property is attached to this one page group, which holds both the general page
            // and the fees page.
            var cardPageGroup = new PageGroup(0, true);

            int descriptorOrder = 0;
            int pageOrder = 0;

            // The group variable is reassigned at the start of each section. Each Define uses the
            // group current at its call, so moving a line across a reassignment moves that
            // property into another group.
            PropertyGroup descriptorGroup;
            PropertyMetadataDescriptor descriptorProperty;

            var pageGroup = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageOrder);
            // The pre-increment gives the fees page order 1 after the general page's 0; a
            // post-increment would give both pages order 0.
            var pageFees = new Page(() => SR.Fees, ++pageOrder, false);

            descriptorGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.General, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            // The account lookup shows the Code of the account's Master record instead of the
            // Account2Cash record itself.
            descriptorProperty = Define(m => m.Entity.Account).SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(p => p.Master.Code).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Account);
            // Each tuple pairs a path on the contract term entity with the matching path on the
            // Account2Cash lookup, plus a Description path on the same navigation. Branch id
            // matches Master.Branch.Id, bank id matches Master.Branch.Bank.Id, and company id
            // matches Master.AccOwner.Id. The account choices are tied to all three fields on the
            // term.
            descriptorProperty.SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
            {
                Tuple.Create(
                    PropertyPathInfo.Create<BankContractTerm, int>(e => e.BankBranch.Id),
                    PropertyPathInfo.Create<Account2Cash, long, BRADEREX.GeneralSetup.BL.Account, long>(a => a.Master, a => a.Branch.Id),
                    PropertyPathInfo.Create<Account2Cash, long, BRADEREX.GeneralSetup.BL.Account, long>(a => a.Master, a => a.Branch.Description)),
                Tuple.Create(
                    PropertyPathInfo.Create<BankContractTerm, int>(r => r.Bank.Id),
                    PropertyPathInfo.Create<Account2Cash, long, BRADEREX.GeneralSetup.BL.Account, long>(a => a.Master, a => a.Branch.Bank.Id),
                    PropertyPathInfo.Create<Account2Cash, long, BRADEREX.GeneralSetup.BL.Account, long>(a => a.Master, a => a.Branch.Bank.Description)),
                Tuple.Create(
                    PropertyPathInfo.Create<BankContractTerm, int>(r => r.Company.Id),
                    PropertyPathInfo.Create<Account2Cash, int>(a => a.Master.AccOwner.Id),
                    PropertyPathInfo.Create<Account2Cash, string>(a => a.Master.AccOwner.Description))
            });

            // The branch lookup is tied to the bank by matching the term's Bank.Id against each
            // BankBranch's Bank.Id.
            PropertyMetadataDescriptor descriptorBankBranchID = Define(m => m.Entity.BankBranch).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch);
            descriptorBankBranchID.SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
            {
                Tuple.Create(
                    PropertyPathInfo.Create<BankContractTerm, int>(r => r.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, int>(a => a.Bank.Id),
                    PropertyPathInfo.Create<BankBranch, string>(a => a.Bank.Description))
            });

            // Bank and Company have no filter tuples here, so their lookups are not tied to other
            // fields by this method.
            Define(m => m.Entity.Bank).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Bank>(p => p.Description).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);
            Define(m => m.Entity.Company).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(p => p.Description).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);

            Define(m => m.Entity.StartDate).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);

            Define(m => m.Entity.DateEnd).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);

            Define(m => m.Entity.AuthCurr).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(p => p.Description).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.AuthorizationLimit).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            // A new group starts the contract balances section; both of its enum choices span
            // three table columns.
            descriptorGroup = new PropertyGroup(() => SR.ContractBalances, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.CalculateBalances).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetTableColspan(3).SetEnumChoice();
            Define(m => m.Entity.AvailableBalances).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetTableColspan(3).SetEnumChoice();

            // The reworking and anticipation flags form their own group; only ActivateAnticipation
            // is widened to three columns.
            descriptorGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.ReworkingAndAnticipation, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.ActivateReworking).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.IncludeCommissionsToReworking).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.ActivateAnticipation).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetTableColspan(3);
            descriptorGroup = new PropertyGroup(() => SR.PremiumCalculationMode, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.CapitalizedInterests).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.ExcludeClosedDays).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            descriptorGroup = new PropertyGroup(() => SR.ContractInterval, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.ContractStartDate).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.Frequency).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetEnumChoice();

            descriptorGroup = new PropertyGroup(() => SR.AdditionalDays, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // Both formula fields use the SlidingDate custom type rather than their default
            // editor.
            Define(m => m.Entity.ProximityFormula).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetCustomType(CustomType.SlidingDate);
            Define(m => m.Entity.AdditionalReworkingDaysFormula).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetCustomType(CustomType.SlidingDate);

            descriptorGroup = new PropertyGroup(() => SR.IntervalSimulation, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // PeriodProvider is shown without its label, as a non-flat enum editor spanning three
            // columns.
            Define(m => m.Entity.PeriodProvider).SetLabelSupress(true).SetPropertyOrder(descriptorOrder++).SetEnumFlat(false).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetTableColspan(3);
            Define(m => m.Entity.ReportFilterStartDate).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.ReportFilterEndDate).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            // The Calendar caption joins two resource strings with a space. This field and the two
            // interval fields after it are disabled, so the card shows them but does not let them
            // be edited.
            Define(m => m.Entity.Calendar).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Calendar + " " + BRADEREX.GeneralSetup.BL.SR.Code).SetDisabled().SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup).SetTableColspan(3);
            Define(m => m.Entity.AnalysisInterval).SetDisplayName(SR.AnalysisInterval).SetDisabled().SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);
            Define(m => m.Entity.ReworkingInterval).SetDisplayName(SR.ReworkingInterval).SetDisabled().SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageGroup);

            // From here on every property goes to the fees page, while the order counter keeps
            // running from the general page.
            descriptorGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Report_NotUsedFee, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // The percent field is limited to 0–100 in steps of 1 and set to six decimals. In .NET
            // custom numeric format the backslash makes % literal, so if applied as such a format
            // a stored 12.5 reads 12.500000% rather than being multiplied by 100.
            Define(m => m.Entity.NotUsed).SetAdditionalHtmlAttributes(new { step = 1, min = "0", max = "100", format = "{0:0.000000\\%}", _value_decimals = 6 }, AdditionType.AddToExisting, true).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetTableColspan(3);
            Define(m => m.Entity.NotUsedBalType).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetEnumChoice();
            Define(m => m.Entity.CalculationBasis).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetEnumChoice();

            // This layout gets its own builder arguments and column set, unlike the default
            // layouts used by the other groups.
            var feesLayout = new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 3);
            // The five Bootstrap column classes add up to 3+3+3+1+2 = 12, one full grid row.
            // HighestOverdraft below spans all five columns and AlwAmount spans four.
            feesLayout.SetColgroup(new object[] {
                new { @class = "col-xs-3" },
                new { @class = "col-xs-3" },
                new { @class = "col-xs-3" },
                new { @class = "col-xs-1" },
                new { @class = "col-xs-2" }
            });

            descriptorGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Report_HighestOverdraftFee, feesLayout);
            Define(m => m.Entity.HighestOverdraft).SetAdditionalHtmlAttributes(new { step = 1, min = "0", max = "100", format = "{0:0.000000\\%}", _value_decimals = 6 }, AdditionType.AddToExisting, true).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetTableColspan(5);
            Define(m => m.Entity.SubjToLim).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            Define(m => m.Entity.Maximum).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            // Part reuses the same percent attributes as the other fee rates and is shown without
            // its label.
            Define(m => m.Entity.Part).SetLabelSupress(true).SetAdditionalHtmlAttributes(new { step = 1, min = "0", max = "100", format = "{0:0.000000\\%}", _value_decimals = 6 }, AdditionType.AddToExisting, true).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            Define(m => m.Entity.AlwCurr).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(p => p.Description).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            Define(m => m.Entity.AlwAmount).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetTableColspan(4);

            // The account management fee group goes back to the default table layout.
            descriptorGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.AccountManagamentFee, new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(m => m.Entity.FeeCurr).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(p => p.Description).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            // FeeAmount is the only property this method marks as required, so a fees page without
            // it fails validation when it is checked.
            Define(m => m.Entity.FeeAmount).SetRequired().SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees);
            Define(m => m.Entity.Periodicity).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetEnumChoice();
            Define(m => m.Entity.PaymentEndOf).SetPropertyOrder(descriptorOrder++).SetGroup(descriptorGroup).SetPageToGroup(cardPageGroup, pageFees).SetEnumChoice();
        }
    }
}
