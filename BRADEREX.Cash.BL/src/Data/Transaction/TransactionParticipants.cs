/*
 * Declares the participants component of a transaction as an abstract class with no members,
 * together with a validator built on ValidationDefEx that has no rules of its own.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    /// <summary>
    /// Being abstract, this class cannot itself meet the new() constraint on TParticipants in
    /// BaseTransaction; a concrete subclass must be used.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TransactionParticipants", typeof(SR))]
    public abstract class TransactionParticipants : Cmp
    {
    }

    public class TransactionParticipantsValidator<T> : ValidationDefEx<T> where T : TransactionParticipants
    {
        public TransactionParticipantsValidator()
        {
        }
    }
}
