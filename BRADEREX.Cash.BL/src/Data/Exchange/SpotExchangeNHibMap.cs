/*
 * Maps the spot exchange with table prefix SP through the shared transaction base map and adds a
 * self-referencing parent-child link whose set and reference share one key column.
 */
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public class SpotExchangeNHibMap : BaseTransactionNHibMap<SpotExchange, SpotExchangeGeneralInfo, SpotExchangeParticipants, SpotExchangeProperties, TransactionAdditionalInfo, CashTransactionType>
    {
        internal const string TABLE_PREFIX = "SP";

        const string _PARENT_TRN_ID = "PARENTSP_ID";

        public SpotExchangeNHibMap()
            : base(TABLE_PREFIX)
        {
            Set(e => e.Transactions, mapping =>
            {
                // Inverse means NHibernate does not write the key from this set, so a child is
                // linked only through its own ParentTransaction.
                mapping.Inverse(true);
                mapping.Key(k => k.Column(_PARENT_TRN_ID));
            }, m => m.OneToMany());

            ManyToOne(e => e.ParentTransaction, mapping =>
            {
                mapping.Column(_PARENT_TRN_ID);
            });
        }
    }
}
