/*
 * Validation and tree comparison for the spot exchange transaction. The validator's constructor
 * registers two instance rules. The first fails whenever the transaction has a ParentTransaction
 * and is tagged with the DeleteArr scope. The second walks the interco and mirror settings,
 * records one invalid entry per failed check against the property at fault, and returns false if
 * any check failed. The tree comparer adds nothing to its generic base beyond fixing the spot
 * exchange entity and part types.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	/// <summary>
	/// Validation class for SpotExchange
	/// </summary>
    public class SpotExchangeValidator : CashFlowsGeneratorValidator<SpotExchange>
	{
		#region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SpotExchangeValidator()
		{

			// Transaction not mirrored by any one
			ValidateInstance.By((trn, _) => trn.ParentTransaction == null)
				.WithMessage(SR.ValidationErrDeleteMirrored)
				.WithTags(ValidationScopeBoxed.DeleteArr);

            //  validate interco accounts
            ValidateInstance.By((trn, validationContext) =>
            {
                // rq starts true and is only ever cleared, never set back. Every failure also
                // records its own message, so the rule reports all failing checks in one pass
                // instead of stopping at the first.
                bool rq = true;
                // Both interco blocks run only when IntercoAccounts is set; with it off, none of
                // the four interco account fields are examined, even if filled in. The company
                // side runs when IntercoFlowsType is Both or 0 or Mirror is set, and the
                // participant side when it is Both or Counterparty or Mirror is set, so Mirror
                // forces both sides.
                if (trn.Properties.IntercoAccounts)
                {
                    //  validate interco from company side
                    if (trn.Properties.IntercoFlowsType == Setup.Transaction.IntercoFlowsType.Both || trn.Properties.IntercoFlowsType == 0 || trn.Properties.Mirror)
                    {
                        //  check initial account if required
                        if (trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || trn.Properties.IntercoCcyType == 0)
                        {
                            // The null check comes first and the ownership and currency checks sit
                            // in the else branch, so a missing account yields only the required
                            // message and the account itself is never dereferenced.
                            if (trn.Properties.IntercoInitialAccountCmp == null)
                            {
                                rq = false;
                                // The required template is formatted with the invariant culture
                                // and filled with a label joining the Initial text and the
                                // company-to-counterparty account text; the lambda names the
                                // property the error is attached to.
                                validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Initial + " " + SR.IntercoAccCmp2Cntrprty), a => a.Properties.IntercoInitialAccountCmp);
                            }
                            else
                            {
                                // The company-side initial account must be owned by the
                                // transaction's company, compared by Id through the account's
                                // Master owner.
                                if (trn.Properties.IntercoInitialAccountCmp.Master.AccOwner.Id != trn.Participants.Company.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Initial + " " + SR.IntercoAccCmp2Cntrprty, SR.Company), a => a.Properties.IntercoInitialAccountCmp);
                                }
                                // This check does not depend on the ownership check above, so an
                                // account with both the wrong owner and the wrong currency adds
                                // two messages. Its currency must match that of the transaction's
                                // own InitialAccount.
                                if (trn.Properties.IntercoInitialAccountCmp.Master.Currency.Id != trn.Participants.InitialAccount.Master.Currency.Id)
                                {
                                    rq = false;
                                    // The expected currency Id is passed as the format argument,
                                    // so the message names the currency the account should have.
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Initial + " " + SR.IntercoAccCmp2Cntrprty, trn.Participants.InitialAccount.Master.Currency.Id), a => a.Properties.IntercoInitialAccountCmp);
                                }
                            }
                        }

                        //  check cntrv account if required
                        if (trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Cntrv)
                        {
                            // Countervalue accounts are required when IntercoCcyType is Both or
                            // Cntrv, while initial accounts are required when it is Both or 0, so
                            // Cntrv asks for the countervalue account alone.
                            if (trn.Properties.IntercoCntrvAccountCmp == null)
                            {
                                rq = false;
                                validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Countervalue + " " + SR.IntercoAccCmp2Cntrprty), a => a.Properties.IntercoCntrvAccountCmp);
                            }
                            else
                            {
                                if (trn.Properties.IntercoCntrvAccountCmp.Master.AccOwner.Id != trn.Participants.Company.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Countervalue + " " + SR.IntercoAccCmp2Cntrprty, SR.Company), a => a.Properties.IntercoCntrvAccountCmp);
                                }
                                // The countervalue interco account must carry the currency of the
                                // transaction's CntrvAccount, not of its InitialAccount.
                                if (trn.Properties.IntercoCntrvAccountCmp.Master.Currency.Id != trn.Participants.CntrvAccount.Master.Currency.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Countervalue + " " + SR.IntercoAccCmp2Cntrprty, trn.Participants.CntrvAccount.Master.Currency.Id), a => a.Properties.IntercoCntrvAccountCmp);
                                }
                            }
                        }
                    }

                    //  validate interco from participant side
                    if (trn.Properties.IntercoFlowsType == Setup.Transaction.IntercoFlowsType.Both || trn.Properties.IntercoFlowsType == Setup.Transaction.IntercoFlowsType.Counterparty || trn.Properties.Mirror)
                    {
                        //  check initial account if required
                        if (trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || trn.Properties.IntercoCcyType == 0)
                        {
                            // The participant side repeats the company-side checks on the Cntrp
                            // fields. Example: IntercoFlowsType Counterparty, IntercoCcyType Cntrv
                            // and Mirror off skip the company side entirely and skip this initial
                            // account, so only IntercoCntrvAccountCntrp is checked.
                            if (trn.Properties.IntercoInitialAccountCntrp == null)
                            {
                                rq = false;
                                validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Initial + " " + SR.IntercoAccCntrprty2Cmp), a => a.Properties.IntercoInitialAccountCntrp);
                            }
                            else
                            {
                                // Ownership here is compared with Participants.Counterparty.Id,
                                // whereas the company-side accounts are compared with
                                // Participants.Company.Id.
                                if (trn.Properties.IntercoInitialAccountCntrp.Master.AccOwner.Id != trn.Participants.Counterparty.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Initial + " " + SR.IntercoAccCntrprty2Cmp, SR.Counterparty), a => a.Properties.IntercoInitialAccountCntrp);
                                }
                                // Both initial interco accounts, company side and participant
                                // side, are held to the same InitialAccount currency.
                                if (trn.Properties.IntercoInitialAccountCntrp.Master.Currency.Id != trn.Participants.InitialAccount.Master.Currency.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Initial + " " + SR.IntercoAccCntrprty2Cmp, trn.Participants.InitialAccount.Master.Currency.Id), a => a.Properties.IntercoInitialAccountCntrp);
                                }
                            }
                        }

                        //  check cntrv account if required
                        if (trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Both || trn.Properties.IntercoCcyType == IntercoFlowsCurrenciesType.Cntrv)
                        {
                            if (trn.Properties.IntercoCntrvAccountCntrp == null)
                            {
                                rq = false;
                                validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Countervalue + " " + SR.IntercoAccCntrprty2Cmp), a => a.Properties.IntercoCntrvAccountCntrp);
                            }
                            else
                            {
                                if (trn.Properties.IntercoCntrvAccountCntrp.Master.AccOwner.Id != trn.Participants.Counterparty.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Countervalue + " " + SR.IntercoAccCntrprty2Cmp, SR.Counterparty), a => a.Properties.IntercoCntrvAccountCntrp);
                                }
                                // As with the company-side countervalue check, the currency is
                                // compared with the transaction's CntrvAccount, so both
                                // countervalue interco accounts must share that currency.
                                if (trn.Properties.IntercoCntrvAccountCntrp.Master.Currency.Id != trn.Participants.CntrvAccount.Master.Currency.Id)
                                {
                                    rq = false;
                                    validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Countervalue + " " + SR.IntercoAccCntrprty2Cmp, trn.Participants.CntrvAccount.Master.Currency.Id), a => a.Properties.IntercoCntrvAccountCntrp);
                                }
                            }
                        }
                    }
                }

                //  if intercomapny flows definitions are not functional
                //  interco expectations are not allowed for this type of transaction
                if (trn.GeneralInfo.Type?.HasInterco == false && trn.Properties.IntercoAccounts)
                {

                    // The null-conditional makes this fire only when a type is set and its
                    // HasInterco is false: with Type null, null == false evaluates to false and no
                    // error is added. The error is attached to GeneralInfo.Type rather than to an
                    // account.
                    rq = false;
                    validationContext.AddInvalid<SpotExchange, CashTransactionType>(SR.ErrorTrnTypeHasNotIntercoFlows, a => a.GeneralInfo.Type);
                }

                //  validate mirror
                if (trn.Properties.Mirror)
                {
                    //  mirror transaction type is required
                    if (trn.GeneralInfo.Type?.MirrorType == null)
                    {
                        // Here the null-conditional works the other way: a missing Type yields
                        // null, so a mirrored transaction with no type also gets the
                        // mirror-type-required message.
                        rq = false;
                        validationContext.AddInvalid<SpotExchange, CashTransactionType>(SR.ValidationErrTrnTypeMirrorRequired, a => a.GeneralInfo.Type);
                    }

                    //  check initial account for mirrored transaction 
                    if (trn.Participants.MirrorInitialAccount == null)
                    {
                        // Mirror accounts are checked whenever Mirror is set, regardless of
                        // IntercoAccounts. Each must exist, belong to the Counterparty and match
                        // the currency of the matching account on the transaction itself.
                        rq = false;
                        validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Mirror + " " + SR.InitialAccount), a => a.Participants.MirrorInitialAccount);
                    }
                    else
                    {
                        // As in the interco checks, ownership and currency are tested separately,
                        // so one mirror account can add two messages.
                        if (trn.Participants.MirrorInitialAccount.Master.AccOwner.Id != trn.Participants.Counterparty.Id)
                        {
                            rq = false;
                            validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Mirror + " " + SR.InitialAccount, SR.Counterparty), a => a.Participants.MirrorInitialAccount);
                        }
                        // The mirror initial account must share the currency of the transaction's
                        // InitialAccount, just as the mirror countervalue account below must share
                        // that of CntrvAccount.
                        if (trn.Participants.MirrorInitialAccount.Master.Currency.Id != trn.Participants.InitialAccount.Master.Currency.Id)
                        {
                            rq = false;
                            validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Mirror + " " + SR.InitialAccount, trn.Participants.InitialAccount.Master.Currency.Id), a => a.Participants.MirrorInitialAccount);
                        }
                    }

                    //  check cntrv account for mirrored transaction 
                    if (trn.Participants.MirrorCntrvAccount == null)
                    {
                        rq = false;
                        validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrRequired, SR.Mirror + " " + SR.CntrvAccount), a => a.Participants.MirrorCntrvAccount);
                    }
                    else
                    {
                        if (trn.Participants.MirrorCntrvAccount.Master.AccOwner.Id != trn.Participants.Counterparty.Id)
                        {
                            rq = false;
                            validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrMustBelongTo, SR.Mirror + " " + SR.CntrvAccount, SR.Counterparty), a => a.Participants.MirrorCntrvAccount);
                        }
                        if (trn.Participants.MirrorCntrvAccount.Master.Currency.Id != trn.Participants.CntrvAccount.Master.Currency.Id)
                        {
                            rq = false;
                            validationContext.AddInvalid<SpotExchange, Setup.Account2Cash>(string.Format(Cult.Inv(), SR.ValidationErrCcyMustBe, SR.Mirror + " " + SR.CntrvAccount, trn.Participants.CntrvAccount.Master.Currency.Id), a => a.Participants.MirrorCntrvAccount);
                        }
                    }
                }

                // Returns false if at least one check above failed; the entries already added to
                // the validation context carry the details of each failure.
                return rq;

            });

        }

        #endregion Constructor
    }
    /// <summary>
    /// tree comparer for SpotExchange
    /// </summary>
    public class SpotExchangeTreeComparer : BaseTransactionTreeComparer<SpotExchange,
        SpotExchangeGeneralInfo, SpotExchangeParticipants, SpotExchangeProperties, BRADEREX.Cash.BL.Data.Transaction.TransactionAdditionalInfo,
        BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType>
    {
    }
}
