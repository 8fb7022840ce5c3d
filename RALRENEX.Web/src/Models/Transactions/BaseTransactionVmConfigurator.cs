/*
 * Configures the card of a transaction view model TTrnVM on top of the cash-flow generator
 * configurator. InitializeActions keeps the base actions and adds three Manage actions on
 * ITransactionDIController: posting cash flows, updating currency rates and updating interest
 * rates. Each action sits behind a dialog whose Yes button names a client-side script handler. The
 * formatted flows table is configured and the folder lookup is filtered only when the card is not
 * for insert. The static helpers read a property value from an HtmlHelper's model metadata through
 * an expression and compare it with a given value.
 */
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using SR = RALRENEX.Web.SR;

namespace RALRENEX.Web.Models.Transactions
{
    /// <summary>
    /// The constraints let the expressions below reach Properties, Participants and
    /// RenegotiationType on TTrnVM and use its long id.
    /// </summary>
    public class BaseTransactionVmConfigurator<TTrnVM> : CashFlowGeneratorVmConfigurator<TTrnVM>
        where TTrnVM : BaseTransactionDI, IEntity<long>, ICashFlowsGeneratorVM<TTrnVM>, ITrnWithRenegotiations
    {
        /// <summary>
        /// customAvailability is combined with WhenClone by bitwise OR in each of the three
        /// actions, so its default of 0 leaves WhenClone alone.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // The base actions are registered before the three added below.
            base.InitializeActions(model, customAvailability);

            // Each action is named by an expression over ITransactionDIController and routed
            // through the inherited ActionsControllerTypeName, ActionsControllerNamespace and
            // ActionsControllerName.
            model.AddCardAction<ITransactionDIController>(
                    c =>
                        c.PostCashFlowsSingle(
                            0,
                            default(DateTime),
                            default(DateTime)),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
                .SetAvailabilityMode(MiroLin.Web.AvailabilityMode.WhenClone | customAvailability)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetDialogChoosing(true, true)
                .SetDialogTitle(() => SR.TransactionCashFlows)
                .SetDialogText(() => TransactionControllerHelper.GetOptionalPostingDialogMsg(true))
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, false, "braderex.moduleData[\"braderex.actions\"].onPostingTrnCashFlows", ButtonOrderPriority.Major)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.No, false, null, ButtonOrderPriority.Major);

            // The dialog body is built once per InitializeActions call, and the lambda in
            // SetDialogText captures this local.
            var updateCurrencyRatesDialogContent = String.Format(
            "\r\n<table>\r\n" +
            "    <tr>\r\n" +
            "        <td>\r\n" +
            $"            <span class=\"dialog-label\">{{0}}</span>\r\n" +
            "            <input type=\"checkbox\" id=\"updateRatesFlag\" checked>\r\n" +
            "        </td>     \r\n" +
            "    </tr>\r\n" +
            "</table>\r\n", SR.UpdateFlatFees);

            model.AddCardAction<ITransactionDIController>(
                    c =>
                        c.UpdateCurrencyRatesSingle(0, false),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
                .SetAvailabilityMode(MiroLin.Web.AvailabilityMode.WhenClone | customAvailability)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetDialogChoosing(true, true)
                .SetDialogTitle(() => SR.DoYouWantToUpdateCurrencyRates)
                .SetDialogText(() => updateCurrencyRatesDialogContent)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, false, "braderex.moduleData[\"braderex.actions\"].onUpdateRates", ButtonOrderPriority.Major)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Cancel, false, null, ButtonOrderPriority.Major);

            // The markup is the same as the currency dialog's, labelled with UpdateFeesAndTaxes
            // instead of UpdateFlatFees.
            var updateInterestRatesDialogContent = String.Format(
            "\r\n<table>\r\n" +
            "    <tr>\r\n" +
            "        <td>\r\n" +
            $"            <span class=\"dialog-label\">{{0}}</span>\r\n" +
            "            <input type=\"checkbox\" id=\"updateRatesFlag\" checked>\r\n" +
            "        </td>     \r\n" +
            "    </tr>\r\n" +
            "</table>\r\n", SR.UpdateFeesAndTaxes);

            model.AddCardAction<ITransactionDIController>(
                    c =>
                        c.UpdateInterestRatesSingle(0, false),
                    ActionsControllerTypeName,
                    ActionsControllerNamespace,
                    ActionsControllerName)
                .SetAvailabilityMode(MiroLin.Web.AvailabilityMode.WhenClone | customAvailability)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetDialogChoosing(true, true)
                .SetDialogTitle(() => SR.DoYouWantToUpdateInterestRates)
                .SetDialogText(() => updateInterestRatesDialogContent)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, false, "braderex.moduleData[\"braderex.actions\"].onUpdateRates", ButtonOrderPriority.Major)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Cancel, false, null, ButtonOrderPriority.Major);
        }

       protected override void ConfigureFormattedFlowsTable(ref int i, PageGroup pageGroup = null, Page page = null)
        {
            // On insert the base method is not called, so the flows table is skipped and i stays
            // as the caller passed it.
            if (!IsForInsert)
            {
                 base.ConfigureFormattedFlowsTable(ref i, pageGroup, page);
            }
        }

        /// <summary>
        /// Returns whether the property named by propExp equals valueToCheck, or differs from it
        /// when isNot is true. Example: the property holds 5, valueToCheck is 5 and isNot is true;
        /// equalityResult is true, so the method returns false.
        /// </summary>
        protected static bool CheckIfSkipProperty<TPropType>(HtmlHelper helper, Expression<Func<EntityWithExtenders<TTrnVM, long>, TPropType>> propExp, TPropType valueToCheck, bool isNot)
        {
            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            // The expression is turned into its full property name, which is then looked up in the
            // helper's ViewData.ModelMetadata.
            var propName = MiroLin.Web.Extenders.LinqHelper.GetFullPropertyNameFromExpression(propExp);
            var value = helper.ViewData.ModelMetadata.GetPropertyMetadata(propName).Model;
            // The cast throws InvalidCastException if Model holds another type, and
            // NullReferenceException if Model is null while TPropType is a value type.
            var equalityResult = EqualityComparer<TPropType>.Default.Equals(valueToCheck, (TPropType)value);

            return isNot ? (equalityResult == false) : equalityResult;
        }

        /// <summary>
        /// Returns true when the model's Entity.RenegotiationType is not equal to renegotiationType
        /// and false when it is. This is the same test as CheckIfSkipProperty fixed to that
        /// property with isNot set to true.
        /// </summary>
        protected static bool IsRenegotiation(HtmlHelper helper, RenegotiationType renegotiationType)
        {
            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            Expression<Func<EntityWithExtenders<TTrnVM, long>, RenegotiationType>> renegTypeExpr = e => e.Entity.RenegotiationType;
            var propName = MiroLin.Web.Extenders.LinqHelper.GetFullPropertyNameFromExpression(renegTypeExpr);
            var value = helper.ViewData.ModelMetadata.GetPropertyMetadata(propName).Model;

            return !(EqualityComparer<RenegotiationType>.Default.Equals(renegotiationType, (RenegotiationType) value));
        }

        /// <summary>
        /// The folder lookup's filter: a folder of the deal's currency, company and counterparty (each tuple is the deal's
        /// field, the folder's field it filters and the folder's field shown). None while the deal is being inserted.
        /// </summary>
        protected IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> GetFolderFilteredByProperties()
        {
            if (IsForInsert)
                return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();

            return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
            {
                Tuple.Create(PropertyPathInfo.Create<TTrnVM, string>(e => e.Properties.TrnCcy.Id), PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id), PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id)),
                Tuple.Create(PropertyPathInfo.Create<TTrnVM, long>(e => e.Participants.Company.Id), PropertyPathInfo.Create<Folder, long>(e => e.Company.Id), PropertyPathInfo.Create<Folder, string>(e => e.Company.Code)),
                Tuple.Create(PropertyPathInfo.Create<TTrnVM, long>(e => e.Participants.Counterparty.Id), PropertyPathInfo.Create<Folder, long>(e => e.Counterparty.Id), PropertyPathInfo.Create<Folder, string>(e => e.Counterparty.Code))
            };
        }

        /// <summary>
        /// Returns a one-entry list that fills the TTrnVM string property named by expr from the
        /// chosen Account2DI's Master.Currency.Id. That id serves as both the id and the text.
        /// </summary>
        protected List<InitializePropertyInfo> GetCcyInitListForAccount(Expression<Func<TTrnVM, string>> expr)
        {
            List<InitializePropertyInfo> list = new List<InitializePropertyInfo>();
            list.Add(new InitializePropertyInfo()
            {
                TargetProperty = PropertyPathInfo.Create(expr),
                SourceIdProperty = PropertyPathInfo.Create<Account2DI, string>(e => e.Master.Currency.Id),
                SourceTextProperty = PropertyPathInfo.Create<Account2DI, string>(e => e.Master.Currency.Id),
            });

            return list;
        }
    }
}
