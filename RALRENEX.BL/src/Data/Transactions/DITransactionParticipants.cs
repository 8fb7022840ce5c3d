/*
 * Adds three party references to the shared transaction participants: company, counterparty and
 * intermediary. The map stores each reference under its own column prefix. The validator requires
 * company and counterparty, leaves intermediary optional, and then runs the shared participant
 * checks on the whole instance.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;

namespace RALRENEX.BL.Data.Transactions
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.Transaction;
    using MiroLin.BL;
    using RALRENEX.BL.Data.Transactions.Validators;
    using RALRENEX.BL.Setup.Parties;

    [MiroLin.BL.Localization.DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class DITransactionParticipants : TransactionParticipants
    {
        public virtual Company2DI Company { get; set; }
        public virtual PartyBase2DI Counterparty { get; set; }
        /// <summary>
        /// This property is optional because the validator sets no not-null rule on it.
        /// </summary>
        public virtual PartyBase2DI Intermediary { get; set; }
    }

    #region NHibernate Map

    /// <summary>
    /// Maps each party to its own column so the three references stay separate.
    /// </summary>
    public class DITransactionParticipantsNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<DITransactionParticipants>
    {
        public DITransactionParticipantsNHibMap()
        {
            this.BasePropName(t => t.Company, "CMP");
            this.BasePropName(t => t.Counterparty, "CNTRP");
            this.BasePropName(t => t.Intermediary, "INTRMDR");
        }
    }
    #endregion

    #region Validation

    public class DITransactionParticipantsValidator : TransactionParticipantsValidator<DITransactionParticipants>
    {
        public DITransactionParticipantsValidator()
        {
            Define(x => x.Company).NotNullable();
            Define(x => x.Counterparty).NotNullable();

            // Runs the shared participant checks after the not-null rules; any failure marks the
            // whole instance invalid.
            ValidateInstance.By((participants, validationContext) =>
            {
                // The flag starts true and is passed by ref, so the helper can set it to false.
                // The value left after the call is the instance result.
                var valid = true;
                TransactionValidationHelper.ValidateParticipants(participants, validationContext, ref valid);
                return valid;
            });
        }
    }
    #endregion
}
