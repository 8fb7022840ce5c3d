/*
 * Gathers the shared edit, delete, grid, filter and module helper contracts for one payment
 * transfer entity and its view model, all keyed by long ids, and adds cancelling of transfers
 * already sent. The view model must itself derive from PaymentTransferBase and also meet the cash
 * flow generation editing and transfer properties contracts.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Because this contract extends IDisposable, whoever obtains an implementation owns it and
    /// must dispose it.
    /// </summary>
    public interface IPaymentTransferBaseControllerHelper<TPaymentTrasfer, TPaymentTrasferVM> :
         IBaseEditControllerHelper<TPaymentTrasfer, TPaymentTrasferVM, long>,
         IBaseDeleteControllerHelper<TPaymentTrasfer, TPaymentTrasferVM, long>,
         IBaseGridControllerHelper<TPaymentTrasferVM, long>, IBaseFilterControllerHelper<TPaymentTrasferVM, long, EntityFilterParameters, GridFilterModel>, IDisposable,
         IBaseModuleGridControllerHelper<TPaymentTrasferVM, long>, IBaseModuleEditControllerHelper<TPaymentTrasferVM, long>
        where TPaymentTrasfer : PaymentTransferBase, new()
        where TPaymentTrasferVM : PaymentTransferBase, IEditableCashFlowsGeneratorVM, IPaymentTransferPropertiesBase, new()
    {

        /// <summary>
        /// Отменяяет передачу поручений в Web с-ис какие-то из перечисленный id
        /// </summary>
        /// <returns> Возвращает список id встретившихся ошибок, если таковые были </returns>
        void CancelSentTransfers(long[] ids, out Dictionary<long, string> errs);

    }
}
