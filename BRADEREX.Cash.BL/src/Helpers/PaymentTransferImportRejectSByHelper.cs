/*
 * Fills the rejected payment transfer's extender with the counterparty that owns the credit-side
 * account, found by that account's code.
 */
using System;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <inheritdoc />
	public class PaymentTransferImportRejectSByHelper : ImportRejectHelperBase<PaymentTransfer>
	{
		/// <inheritdoc />
		public override void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			if (reject?.Extenders[typeof(ImportReject2SBy)] is ImportReject2SBy info)
			{
				if (entity is EntityWithExtenders<PaymentTransfer, long> mainEntity)
				{
					// The credited account is looked up by its code. A null chain passes a null
					// code, and a match of another type becomes null through the cast.
					var acc2cr = context.LookForEntityInDB(
						typeof(CounterPartyAccount),
						PropertyPathInfo.Create<CounterPartyAccount, string>(a => a.Code),
						mainEntity.Entity?.Participants?.AccToCr?.Master?.Code) as CounterPartyAccount;
					// CounterParty stays null when no account was found.
					info.CounterParty = acc2cr?.AccOwner;
				}
			}
		}
	}
}
