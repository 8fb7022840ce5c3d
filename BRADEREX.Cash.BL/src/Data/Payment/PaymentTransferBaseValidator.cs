/*
 * Validation rules shared by payment transfer types, registered in the constructor. The first rule
 * is untagged. It blocks changes to a saved, non-editable transfer except on a fixed list of
 * service fields, requires economic type and country to be set together, and checks the
 * countervalue amount. The second rule is tagged for deletion and rejects transfers that
 * IsDeletable refuses. Each rule adds its messages to the context and returns false on any
 * failure.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityInitialization;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferBaseValidator<T, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> : CashFlowsGeneratorValidator<T>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        /// <summary>
        /// Decimal places of the user's number culture, used to round the expected countervalue.
        /// </summary>
        protected int AmountDecimals => UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;
        public PaymentTransferBaseValidator()
        {
            ValidateInstance.By((trn, ctx) =>
            {
                var res = true;
                var id = trn.Id;
                // Unsaved transfers (Id 0) and editable ones skip the change check.
                if (id != 0 && !trn.IsEditable())
                {
                    // The session helper is resolved only when needed, and the same Lazy instance
                    // is passed on to GetDirtyProperties.
                    var lazySessionHelper = new Lazy<ISessionHelper>(IocContainer.Get<ISessionHelper>);
                    if (lazySessionHelper.Value.IsEntityDirty(trn))
                    {
                        var dirtyProperties =
                            InitializableBLHelper.GetDirtyProperties<T>(lazySessionHelper, false, trn);
                        // These fields may still change once the transfer has left the editable
                        // states. Names are compared as exact text, so a nested field must be
                        // written as its dotted path, as Notes is.
                        var serviceNames = new[]
                                               {
                                                   nameof(PaymentTransferBase.LifecycleStatus),
                                                   "HasWarnings",
                                                   nameof(PaymentTransferBase.BankingBatch),
                                                   nameof(PaymentTransferBase.BankingFile),
                                                   nameof(PaymentTransferBase.BankingStatus),
                                                   nameof(PaymentTransferBase.ModificationDateTime),
                                                   nameof(PaymentTransferBase.ModifiedBy),
                                                   nameof(PaymentTransferBase.SendingDateTime),
                                                   nameof(PaymentTransferBase.SentBy),
                                                   nameof(PaymentTransferBase.Setup),
                                                   nameof(PaymentTransferBase.Warnings),
                                                   $"{nameof(PaymentTransferBase.AdditionalInfo)}.{nameof(TransactionAdditionalInfo.Notes)}"
                                               };

                        // The check fails if any dirty property is missing from the list, using an
                        // ordinal, case-sensitive comparison.
                        if (dirtyProperties.Any(p => serviceNames.All(pp => string.CompareOrdinal(pp, p) != 0)))
                        {
                            res = false;
                            ctx.AddInvalid(SR.ErrTransactionCannotBeChanged);
                        }
                    }
                }

                // Fails when exactly one of the two is set.
                if (trn.Properties.EconomicType == null && trn.Properties.Country != null ||
                    trn.Properties.EconomicType != null && trn.Properties.Country == null)
                {
                    res = false;
                    ctx.AddInvalid(SR.ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty);
                }

                // This runs only when both accounts share a currency that differs from the
                // transaction currency. A null AccToCr makes ?. yield null, so the check is
                // skipped. Example: TrnAmount 100, AppliedRate 1.2345 and 2 decimals give 123.45,
                // so a CntrvAmount of 123.46 fails.
                if (trn.Properties.TrnCcy != null && trn.Participants.AccToDb != null && trn.Participants.AccToDb.Master.Currency.Id == trn.Participants.AccToCr?.Master.Currency.Id
                    && trn.Participants.AccToDb.Master.Currency.Id != trn.Properties.TrnCcy.Id
                    && trn.Properties.CntrvAmount != Math.Round(trn.Properties.TrnAmount * trn.Properties.AppliedRate, AmountDecimals))
                {
                    res = false;
                    // The same message is attached to all three fields so that each one is
                    // flagged.
                    ctx.AddInvalid<T, decimal>(SR.ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct, x => x.Properties.CntrvAmount);
                    ctx.AddInvalid<T, decimal>(SR.ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct, x => x.Properties.TrnAmount);
                    ctx.AddInvalid<T, decimal>(SR.ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct, x => x.Properties.AppliedRate);
                }

                return res;
            });

            ValidateInstance.By((trn, ctx) =>
            {
                var res = true;

                if (!trn.IsDeletable())
                {
                    res = false;
                    ctx.AddInvalid(SR.ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted);
                }

                return res;
            }).WithTags(ValidationScopeBoxed.DeleteArr);
        }

        /// <summary>
        /// Hooks for subclasses; the base versions return null and false.
        /// </summary>
        protected virtual string GetCreditAccountBranchCountry(T trn) => null;

        protected virtual bool IsResidentCounterparty(T trn) => false;
    }
}
