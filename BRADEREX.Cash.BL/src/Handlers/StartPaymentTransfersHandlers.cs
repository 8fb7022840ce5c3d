/*
 * Binds the generic transfer-sending handler to payment transfer types, then derives a
 * single-cardinality variant that returns the Job run location.
 */
using static MiroLin.Tech.BL.BatchTasks.ParamMetaData;
using System;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Cash.BL.Handlers
{
	[DisplayEntityName("SendTransfersToBank", typeof(SR))]
	public class SCServiceSendPaymentTransfersHandlerMulti : SCServiceSendTransfersHandlerMultiBase<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
	{
		public override IJobHandler CreateNewJobInstance()
		{
			// Creating the instance from GetType() means the single subclass, which inherits this
			// method, produces new single instances rather than multi ones.
			return Activator.CreateInstance(GetType()) as IJobHandler;
		}
	}

	[DisplayEntityName("SendTransferToBank", typeof(SR))]
	public class SCServiceSendPaymentTransfersHandlerSingle : SCServiceSendPaymentTransfersHandlerMulti
	{
		public override HeavyJobCardinality? Cardinality
		{
			get
			{
				return HeavyJobCardinality.Single;
			}
		}

		public override ParamGuiLocation AvailableForRunIn
		{
			get
			{
				return ParamGuiLocation.Job;
			}
		}
	}
}
