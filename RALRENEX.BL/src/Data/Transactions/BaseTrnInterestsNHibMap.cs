/*
 * NHibernate component mapping base for transaction interest components. Its protected constructor
 * sets the table name for the maturity dates and passes the strings RT, BRT and ERT as base
 * property names for the three rate sets, and every derived map inherits these settings.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;

using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
    public class BaseTrnInterestsNHibMap<TInterests> : ComponentMapping<TInterests> where TInterests : TransactionInterests
    {
        protected BaseTrnInterestsNHibMap()
        {
            this.TableName(t => t.MaturityDates, "");
            this.BasePropName(t => t.Rates, "RT");
            this.BasePropName(t => t.BrokenBeginningRates, "BRT");
            this.BasePropName(t => t.BrokenEndRates, "ERT");
        }
    }
}
