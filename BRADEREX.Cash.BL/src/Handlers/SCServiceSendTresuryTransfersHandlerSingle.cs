/*
 * Reuses the multi-transfer treasury send handler unchanged, except that it reports single
 * cardinality and returns the Job run location instead of the base class's location.
 */
using static MiroLin.Tech.BL.BatchTasks.ParamMetaData;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Cash.BL.Handlers
{
	[DisplayEntityName("SendTransferToBank", typeof(SR))]
	public class SCServiceSendTresuryTransfersHandlerSingle : SCServiceSendTreasuryTransfersHandlerMulti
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
