/*
 * Fills the rejected bank transaction's extender with the account and its owning company, found by
 * the account code of the transaction that failed to import.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <inheritdoc />
	public class BankTransactionImportRejectSByHelper : ImportRejectHelperBase<BankTransaction>
	{
		/// <inheritdoc />
		public override void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			// If the reject is null, or its extender is missing or of another type, the method
			// returns and changes nothing.
			if (reject?.Extenders[typeof(ImportReject2SBy)] is ImportReject2SBy info)
			{
				if (entity is EntityWithExtenders<BankTransaction, long> mainEntity)
				{
					// A break anywhere in the account chain passes a null code, and a match that
					// is not an AccountBaseCompany becomes null through the cast.
					info.Account = context.LookForEntityInDB(
						typeof(Account),
						PropertyPathInfo.Create<Account, string>(acc => acc.Code),
						mainEntity.Entity?.Account?.Master?.Code) as AccountBaseCompany;
					// Company follows the account and is null when no account was found.
					info.Company = info.Account?.AccOwner;
				}
			}
		}
	}
}
