/*
 * Supplies the intercompany chart with its operations. The overridden action list returns three
 * chart actions, each pairing a server URL with a named handler on the client chart-card module.
 * Two of the actions also carry a static callback. Given the current controller context, that
 * callback turns a list of parameter descriptors into JSON, so the client can ask the user for the
 * values the server action expects before calling it.
 */
using System.Collections.Generic;
using System.Web.Mvc;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Модель операций схемы внутригрупповых расчетов
    /// </summary>
    public class IntercoChartModel : BaseChartModel
    {
        public IntercoChartModel() : base()
        {
        }

        /// <summary>
        /// Builds a new list on each call, in a fixed order: show pairs, generate pairs, create
        /// payment.
        /// </summary>
        protected override List<ChartAction> GetActions()
        {
            List<ChartAction> resultActions = new List<ChartAction>();

            // Opens the edit task for chart links. It has no GetData, so no parameters are
            // requested first.
            resultActions.Add(new ChartAction()
            {
                Type = ChartActionType.Link,
                Name = SR.ShowAccPairs,
                Url = ControllerTools.GetEditTaskLink(typeof(BRADEREX.Cash.BL.Intercompany.IntercoChartLink).FullName, "/"),
                Handler = "braderex.moduleData[\"braderex.intercoChartCard\"].instance.showPairs",
            });

            // The lambda names the GenerateLinkPairs action for the URL, with null arguments
            // filling its signature.
            resultActions.Add(new ChartAction()
            {
                Type = ChartActionType.Link,
                Name = SR.GenerateAccPairs,
                Url = ControllerTools.GetControllerActionLink<IntercoChartController>(a => a.GenerateLinkPairs(null, null)),
                Handler = "braderex.moduleData[\"braderex.intercoChartCard\"].instance.generatePairs",
                GetData = GetGeneratePairsData
            });

            // Unlike the two links, this action is of the API type; its currency, code and amount
            // prompts come from GetCreatePaymentData.
            resultActions.Add(new ChartAction()
            {
                Type = ChartActionType.API,
                Name = SR.CreatePayment,
                Url = ControllerTools.GetControllerActionLink<IntercoPaymentController>(a => a.CreateNewPayment(null, null, null, 0, null)),
                Handler = "braderex.moduleData[\"braderex.intercoChartCard\"].instance.createPayment",
                GetData = GetCreatePaymentData,
            });

            return resultActions;
        }

        /// <summary>
        /// Returns JSON describing one required currency prompt; AllowMultipleValue lets the user
        /// pick several currencies in one request.
        /// </summary>
        public static string GetGeneratePairsData(ControllerContext context)
        {
            return ParamViewItemHelper.GetParamItemsJson(new List<ParamViewItem>
            {
                new ParamViewItem {
                    Name = "currencyId",
                    PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
                    Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
                    AllowMultipleValue = true,
                    IsRequired = true
                },
            }, context);
        }

        /// <summary>
        /// Returns JSON for three required prompts: a single currency, a transaction type chosen by
        /// its Code, and a decimal amount captioned with the transaction-amount resource.
        /// </summary>
        public static string GetCreatePaymentData(ControllerContext context)
        {
            return ParamViewItemHelper.GetParamItemsJson(new List<ParamViewItem>
            {
                new ParamViewItem {
                    Name = "currencyId",
                    PropertyPath = (string)new PropertyPathInfo(typeof(Currency)),
                    Text = LocalizationHelper.GetEntityCaption(typeof(Currency)),
                    IsRequired = true
                },
                new ParamViewItem {
                    Name = "paymentCode",
                    PropertyPath = (string)new PropertyPathInfo(typeof(CashTransactionType), "Code"),
                    Text = LocalizationHelper.GetEntityCaption(typeof(CashTransactionType)),
                    IsRequired = true
                },
                new ParamViewItem {
                    Name = "amount",
                    PrmType = typeof(decimal).FullName,
                    Text = BRADEREX.Cash.BL.SR.TrnAmount,
                    IsRequired = true
                },
            }, context);
        }
    }
}
