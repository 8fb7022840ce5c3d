/*
 * Adds client-side scripts to the edit and details pages of payment transfer entities and their
 * view models. Both page kinds register two card scripts and then one generated script. That
 * script gives the browser the bank-account identifier action name, the HTML id selectors of the
 * cash-flow grid container and its sync flag, and the input fields whose changes matter for
 * cash-flow generation. Those fields come from the view model's entity configuration when it
 * implements the cash-flows generator configuration. Cancelling sent transfers is passed to the
 * business-logic service resolved from the IoC container.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Text;

using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.WindsorTools;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;

namespace BRADEREX.Cash.Web.Controllers
{
    public abstract class PaymentTransferBaseControllerHelper<
            TPaymentTrasfer,
            TPaymentTrasferVM
        > :
        BaseEditControllerHelper<TPaymentTrasfer, TPaymentTrasferVM, long>,
        IPaymentTransferBaseControllerHelper<TPaymentTrasfer, TPaymentTrasferVM>
        where TPaymentTrasfer : PaymentTransferBase, new()
        where TPaymentTrasferVM : PaymentTransferBase, IEditableCashFlowsGeneratorVM, IPaymentTransferPropertiesBase, new()
    {
        #region abstract methods
        /// <summary>
        /// Derived helpers supply this action name, which is emitted as the getBnkAccIdentifier
        /// property of window.balancingTransferCard.
        /// </summary>
        protected abstract string GetBankAccountIdentifierActionName();
        #endregion

        #region constructors
        protected PaymentTransferBaseControllerHelper(
            Lazy<ISessionHelper> sessionHelper,
            Lazy<IMvcSessionStorage> mvcSessionStorage,
            Lazy<IRepository<TPaymentTrasfer, long>> repository,
            Lazy<IViewRepository<TPaymentTrasferVM, long>> viewRepository
        )
            : base(
                sessionHelper,
                mvcSessionStorage,
                repository,
                viewRepository
            )
        {
        }
        #endregion

        #region public methods
        public override void InitializeScriptsForEdit(ViewDataDictionary viewData)
        {
            // The helper's own scripts are registered before the base class adds its scripts.
            InitializeScripts(viewData);
            base.InitializeScriptsForEdit(viewData);
        }

        public override void InitializeScriptsForDetails(ViewDataDictionary viewData)
        {
            InitializeScripts(viewData);
            base.InitializeScriptsForDetails(viewData);
        }

        /// <summary>
        /// Builds one JavaScript string in a pooled StringBuilder; the builder is handed back by
        /// GetStringAndRelease at the end, so it must not be touched after that call.
        /// </summary>
        protected virtual void InitializeScripts(ViewDataDictionary viewData)
        {
            //initialize start balancing transfer page
            JavascriptHelper.AddCardScript(viewData, "balancingTransferCard");

            //initialize availability condition rules
            JavascriptHelper.AddCardScript(viewData, "availabilityConditionRules");

            //get scripts data
            StringBuilder customScript = PooledStringBuilder.Get(512);

            //card scripts
            customScript
                .Append("window.balancingTransferCard = {")
                .AddJsProperty("getBnkAccIdentifier", GetBankAccountIdentifierActionName())
                .Append("};");

            //flow grid
            customScript.Append("window.flowsGrid = window.flowsGrid || {};");
            // The "window.flowsGrid = window.flowsGrid || {}" line above keeps any flowsGrid
            // object already defined and only sets these members on it.
            customScript.Append("window.flowsGrid.contSelector = '").Append(HtmlIdSelector((TPaymentTrasferVM e) => e.CashFlowsModel)).Append("';");
            customScript.Append("window.flowsGrid.syncFlagId = '").Append(HtmlIdSelector((TPaymentTrasferVM e) => e.SyncCashFlows)).Append("';");
            // Each property entry is written with a trailing comma, so the fixed amount entries
            // after the loop need no leading comma; with no properties the array is just the two
            // amount selectors.
            customScript.Append("window.flowsGrid.usedProps = [");

            //load properties used in generation
            foreach (var p in GetPropertiesUsedInGeneration())
            {
                var propSelector = HtmlIdSelector(p);
                customScript.Append('"').Append(propSelector).Append("\",");
                // A selector-list property also has a companion field, so a selector ending in
                // X_SSL_Id adds a second entry ending in X_SSL_Id_SelectedCode.
                if (propSelector.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
                {
                    customScript.Append('"').Append(HtmlIdSelector(p)).Append("_SelectedCode").Append("\",");
                }
            }
            // The amount's QP and rate-value inputs are always listed, whatever the configuration
            // returns.
            customScript.Append("\"#TrnAmount_QP\"");
            customScript.Append(",\"#TrnAmount_RateValue\"");

            customScript.Append("];");

            //payment templates scripts
            customScript.Append("window.paymentTemplates = window.paymentTemplates || {};");
            // The EnableAll text is inserted unchanged inside a single-quoted JavaScript string
            // literal.
            customScript.Append($"window.paymentTemplates.enableAll = '{SR.EnableAll}';");

            //add custom script
            JavascriptHelper.AddCustomCardScript(viewData, "bnkAccIdentifier", customScript.GetStringAndRelease());
        }

        protected virtual IEnumerable<Expression<Func<TPaymentTrasferVM, object>>> GetPropertiesUsedInGeneration()
        {
            // If no configuration exists or it does not implement the generator interface, the
            // as-cast and ?. yield null and ?? returns an empty sequence.
            return
                (
                    EntityConfigurationHelper.GetConfiguration(typeof(TPaymentTrasferVM))
                    as ICashFlowsGeneratorConfiguration<TPaymentTrasferVM>
                )?.GetPropsUsedInGeneration()
                ?? Array.Empty<Expression<Func<TPaymentTrasferVM, object>>>();
        }

        /// <summary>
        /// The business-logic service fills errs; this helper adds no handling of its own.
        /// </summary>
        public virtual void CancelSentTransfers(long[] ids, out Dictionary<long, string> errs)
            => IocContainer.Get<IPaymentTransferBaseBL<TPaymentTrasfer>>()
                .CancelSentTransfers(ids, out errs);
        #endregion
    }
}
