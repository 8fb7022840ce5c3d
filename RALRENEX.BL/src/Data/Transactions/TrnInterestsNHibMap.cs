/*
 * Concrete interests mapping whose implicit public constructor runs the protected base
 * constructor's settings.
 */
using NHibernate.Mapping.ByCode;

namespace RALRENEX.BL.Data.Transactions
{
    public class TrnInterestsNHibMap : BaseTrnInterestsNHibMap<TransactionInterests>
    {
    }
}
