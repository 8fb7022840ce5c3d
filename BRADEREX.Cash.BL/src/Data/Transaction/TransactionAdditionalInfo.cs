/*
 * Defines the additional-info component of a transaction, holding only free-text Notes, plus a
 * validator with no rules of its own. The validator is generic over any subclass of the component.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TransactionAdditionalInfo", typeof(SR))]
    public class TransactionAdditionalInfo : Cmp
    {
        public virtual string Notes { get; set; }
    }

    public class TransactionAdditionalInfoValidator<T> : ValidationDef<T> where T : TransactionAdditionalInfo
    {
        public TransactionAdditionalInfoValidator()
        {
        }
    }
}
