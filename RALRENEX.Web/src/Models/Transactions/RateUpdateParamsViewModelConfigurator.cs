/*
 * Configures the card screen for RateUpdateParamsVM: it adds one card action that runs the rates
 * update for a single record after a Yes/No confirmation, and it lays out the form. Parameter
 * fields go on a General page in four property groups. The related transactions go on a second
 * page as a disabled table whose amount and date columns are formatted from the current user's
 * culture. Both overrides call their base method first, and only then add their own definitions.
 */
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Controllers;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Transactions
{
    public class RateUpdateParamsViewModelConfigurator : ViewModelConfigurator<RateUpdateParamsVM, long>
    {
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check runs before the base call, so neither the base method nor the action
            // setup below ever receives a null model.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);

            // The controller action is named through the lambda. The availability mode ORs the
            // fixed flags 6 with customAvailability: the default 0 leaves 6, and a caller passing
            // 8 gets 14. The chained calls then set the label, the Manage subgroup and a
            // confirmation dialog with Yes and No buttons, where only Yes is passed true.
            model.AddCardAction<RateUpdateParamsController>(c => c.RunRatesUpdateSingle(default(long)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName, false, Int32.MinValue, Int32.MinValue, false)
                .SetAvailabilityMode(6 | customAvailability)
                    .SetDisplayText(() => SR.RunRatesUpdate)
                        .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                            .SetDialogChoosing(true, true)
                                .SetDialogText(() => SR.DoYouWantToRunRatesUpdateProcess)
                                    .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, true)
                                        .SetDialogButton(() => ALRIMEX.Web.Main.SR.No);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Every field below is placed through SetPageToGroup into this single page group,
            // which holds both pages.
            var parametersPageGroup = new PageGroup(0, true);

            // Post-increment numbers the pages in creation order: General gets 0 and Transactions
            // gets 1. Only General is passed the extra true.
            int pageIndex = 0;
            var generalPage = new Page(() => SR.General, pageIndex++, true);
            var transactionsPage = new Page(() => SR.Transactions, pageIndex++);

            // The description group has no title. The rates and period groups below build the same
            // layout but pass the extra grid arguments 2 and 0.
            var descriptionPropertyGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), string.Empty, true, true, null, true, null);
            DefineOrdered(e => e.Entity.Description).SetGroup(descriptionPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);

            var ratesPropertyGroup = new PropertyGroup(() => null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty, true, true, null, true, null);
            DefineOrdered(e => e.Entity.CurrencyRates).SetGroup(ratesPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.FlatFees).SetGroup(ratesPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.InterestRates).SetGroup(ratesPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            // FeesAndTaxes, like MaturityFrom and MaturityTo below, gets an explicit SetDisplay
            // with a name and 10_000. For the maturity fields that name differs from the property
            // name ("MaturityDatesFrom" and "MaturityDatesTo").
            DefineOrdered(e => e.Entity.FeesAndTaxes).SetGroup(ratesPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage).SetDisplay(false, false, null, null, "FeesAndTaxes", 10_000);

            var periodPropertyGroup = new PropertyGroup(() => SR.UpdatePeriod, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty, true, true, null, true, null);
            DefineOrdered(e => e.Entity.MaturityFrom).SetGroup(periodPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage).SetDisplay(false, false, null, null, "MaturityDatesFrom", 10_000);
            DefineOrdered(e => e.Entity.MaturityTo).SetGroup(periodPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage).SetDisplay(false, false, null, null, "MaturityDatesTo", 10_000);

            var characteristicsPropertyGroup = new PropertyGroup(() => SR.Characteristics, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), string.Empty, true, true, null, true, null);
            // The lookup text joins Master.Code and Master.Description through "{0} - {1}", so
            // code C01 with description Main shows as "C01 - Main". The casts give each lambda a
            // concrete expression type for PropertyPathInfo. Counterparty repeats this for
            // PartyBase2DI.
            DefineOrdered(e => e.Entity.Company).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage).SetLookupDisplayProperty("{0} - {1}", new[] { new PropertyPathInfo((Expression<Func<Company2DI, string>>)(e => e.Master.Code)), new PropertyPathInfo((Expression<Func<Company2DI, string>>)(e => e.Master.Description)) });
            DefineOrdered(e => e.Entity.Counterparty).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage).SetLookupDisplayProperty("{0} - {1}", new[] { new PropertyPathInfo((Expression<Func<PartyBase2DI, string>>)(e => e.Master.Code)), new PropertyPathInfo((Expression<Func<PartyBase2DI, string>>)(e => e.Master.Description)) });
            DefineOrdered(e => e.Entity.Currency).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.TrnTypes).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.IndexRates).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.Folder).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);
            DefineOrdered(e => e.Entity.Portfolio).SetGroup(characteristicsPropertyGroup).SetPageToGroup(parametersPageGroup, generalPage);

            // The index starts at GetIndex(): the Transactions property takes the first value and
            // each table column takes the next. If GetIndex returns 20, the property gets 20 and
            // the ten columns get 21 through 30.
            int transactionIndex = GetIndex();
            // Transactions is disabled and sits alone on the Transactions page.
            Define(e => e.Entity.Transactions).SetDisabled(true, false).SetPropertyOrder(transactionIndex++).SetPageToGroup(parametersPageGroup, transactionsPage);

            var decimalPlaces = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            // The amount pattern has a group separator and as many fixed decimals as the user's
            // culture uses. With NumberDecimalDigits 2 it becomes "#,0.00", so 1234.5 shows as
            // 1,234.50.
            var trnAmountFormat = "#,0." + new String('0', decimalPlaces);

            // The short date pattern comes from the same user culture and is applied to the three
            // date columns below.
            var shortDatePattern = PerUsageOperationCache.CurrentUserCultureInfo.DateTimeFormat.ShortDatePattern;

            // Column headers come from the SR resources of different libraries, BRADEREX.Cash.BL
            // and RALRENEX.BL, according to where each label is defined.
            DefineTableField(e => e.Entity.Transactions, s => s.TrnNumber).SetTableField(BRADEREX.Cash.BL.SR.TrnNumber, transactionIndex++, width: 10);
            DefineTableField(e => e.Entity.Transactions, s => s.TrnType).SetTableField(RALRENEX.BL.SR.TrnCode, transactionIndex++, width: 10);
            DefineTableField(e => e.Entity.Transactions, s => s.TrnDate).SetTableField(RALRENEX.BL.SR.TrnDate, transactionIndex++, width: 10, fieldType: DetailFieldType.Date, format: shortDatePattern);
            DefineTableField(e => e.Entity.Transactions, s => s.StartDate).SetTableField(RALRENEX.BL.SR.StartDate, transactionIndex++, width: 10, fieldType: DetailFieldType.Date, format: shortDatePattern);
            DefineTableField(e => e.Entity.Transactions, s => s.EndDate).SetTableField(RALRENEX.BL.SR.EndDate, transactionIndex++, width: 10, fieldType: DetailFieldType.Date, format: shortDatePattern);
            DefineTableField(e => e.Entity.Transactions, s => s.Company).SetTableField(RALRENEX.BL.SR.Company, transactionIndex++, width: 7);
            DefineTableField(e => e.Entity.Transactions, s => s.Counterparty).SetTableField(RALRENEX.BL.SR.Counterparty, transactionIndex++, width: 7);
            DefineTableField(e => e.Entity.Transactions, s => s.TrnCcy).SetTableField(BRADEREX.Cash.BL.SR.TrnCcy, transactionIndex++, width: 10);
            // The amount column is the widest at 15 and is the only one given the culture-based
            // number format.
            DefineTableField(e => e.Entity.Transactions, s => s.TrnAmount).SetTableField(RALRENEX.BL.SR.TrnAmount, transactionIndex++, width: 15, format: trnAmountFormat);
            DefineTableField(e => e.Entity.Transactions, s => s.InterestRate).SetTableField(RALRENEX.BL.SR.InterestRate, transactionIndex++, width: 10);
        }
    }
}
