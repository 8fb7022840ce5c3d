/*
 * After the base initialization, fills the derived parts of a balancing transfer: the credit
 * account identifier, the debit countervalue and the credit countervalue. The debit countervalue
 * equals the transaction amount when the transaction currency matches the debit account's
 * currency, and otherwise the debit rate calculator sets it. The credit countervalue either copies
 * the debit countervalue or is converted by the credit calculator with isDebit false.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityInitialization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class InitializableBalancingTransferBL : InitializablePaymentTransferBaseBL<BalancingTransfer, 
        BalancingTransferParticipants, BalancingTransferProperties, AccountBaseCompany, 
        Setup.Account2Cash, BankAccountIdentifierC>
    {
        protected override void InitializeImpl(BalancingTransfer entity, bool isEntityTransient, IList<string> dirtyProps)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            base.InitializeImpl(entity, isEntityTransient, dirtyProps);

	        var participants = entity.Participants;
	        if (InitializableBLHelper.IsDependentPropertyToBeInitialized(participants.CreID, "Participants.CreID",
		        "Participants.AccToCr", isEntityTransient, dirtyProps))
		        participants.CreID = PaymentBLHelper.GetAccountIdentifier<BankAccountIdentifierC, Account>(
			        entity.Participants.AccToCr?.Master.Id);

			if (entity.Properties.TrnCcy == entity.Participants.AccToDb?.Master.Currency)
	        {
		        if (entity.Properties.CntrvAmount != entity.Properties.TrnAmount)
			        entity.Properties.CntrvAmount = entity.Properties.TrnAmount;
	        }
	        else
		        TreasuryTransferCountervalueCalculator.SetRateProperties(entity, isEntityTransient, dirtyProps);

			// Without a credit (or debit) account the credit countervalue cannot be worked out and is left as
			// it is.
			if (entity.Participants.AccToCr == null || entity.Participants.AccToDb == null)
				return;

	        // This relies on CntrvAmount having been settled above. For example, with both
	        // accounts in EUR and TrnCcy USD, CntrvAmount is converted from USD and then copied
	        // unchanged to CntrvAmountCre.
	        if (entity.Participants.AccToDb.Master.Currency == entity.Participants.AccToCr.Master.Currency)
				entity.Properties.CntrvAmountCre = entity.Properties.CntrvAmount;
			else
				TreasuryTransferCountervalueCreaditCalculator.SetRateProperties(entity, isEntityTransient, dirtyProps, false);
		}
    }
}
