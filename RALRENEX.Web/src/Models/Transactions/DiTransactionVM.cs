/*
 * Defines a generic transaction view model that is a child entity of an owner of type TOwner. It
 * holds the transaction number, type, dates, company, counterparty, currency, amount and rate
 * text. Its NHibernate class mapping only calls NotMapped in its constructor.
 */
using AutoMapper;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.Transactions
{
    
    /// <summary>
    /// TOwner must be both a RateUpdateParams and an entity with a long key, and it is exposed
    /// through Owner.
    /// </summary>
    public class BaseTransactionVM<TOwner> : Entity<long>, IChildEntity<TOwner, long> where TOwner : RateUpdateParams, IEntity<long>
    {

        public string TrnNumber { get; set; }
        public string TrnType { get; set; }
        public System.DateTime TrnDate { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string Company { get; set; }
        public string Counterparty { get; set; }
        public string TrnCcy { get; set; }
        public decimal TrnAmount { get; set; }
        /// <summary>
        /// The rate is held as text, unlike the decimal TrnAmount.
        /// </summary>
        public string InterestRate { get; set; }
        public TOwner Owner { get; set; }

    }

    public class BaseTransactionVMNhibMap<TOwner> : ClassMapping<BaseTransactionVM<TOwner>> where TOwner : RateUpdateParams, IEntity<long>
    {
        public BaseTransactionVMNhibMap()
        {
            this.NotMapped();
        }
    }
}
