/*
 * Chooses job handler types for sending transfers and fetching their status: a BalancingTransfer
 * gets the treasury handler, any other type the payment handler. The multi variant takes a Type,
 * while the single variants take a class id and resolve it through ClassesByIdRegistry before
 * comparing.
 */
using System;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public static class ServiceCommunicationHelper
	{
		public static Type GetSendTransfersJobHandlerMultiType(Type type)
		{
            return type == typeof(BalancingTransfer) ? (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceSendTreasuryTransfersHandlerMulti) : (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceSendPaymentTransfersHandlerMulti);
		}

        public static Type GetSendTransfersJobHandlerSingleType(Guid transactionTypeId)
        {
            // An id that does not resolve to BalancingTransfer falls to the payment handler.
            return ClassesByIdRegistry.GetTypeById(transactionTypeId) == typeof(BalancingTransfer) ? (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceSendTresuryTransfersHandlerSingle) : (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceSendPaymentTransfersHandlerSingle);
		}

		public static Type GetTransferStatusJobHandlerSingleType(Guid transactionTypeId)
		{
            return ClassesByIdRegistry.GetTypeById(transactionTypeId) == typeof(BalancingTransfer) ? (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceGetTreasuryTransfersStatusHandlerSingle) : (Type)typeof(BRADEREX.Cash.BL.Handlers.SCServiceGetPaymentTransfersStatusHandlerSingle);
		}

		public static readonly string IsAllTransactionsWrong = SR.ErrAllTransactionsAreWrong;
	}
}
