using RALRENEX.BL.Setup.Transaction;
using System.Collections.Generic;

using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
    public static class TrnPeriodicitiesHelper
    {
        /// <summary>
        /// Lists the periodicities that may not be used for each durability: a Short deal may not
        /// be Bullet; a Term deal has no restriction.
        /// </summary>
        public static readonly IReadOnlyDictionary<DITransactionDurability, TrnPeriodicity[]> ForbiddenByDurability =
            new Dictionary<DITransactionDurability, TrnPeriodicity[]>
        {
            { DITransactionDurability.ShortTerm, new [] { TrnPeriodicity.Bullet } },
            { DITransactionDurability.Term, new TrnPeriodicity[0] }
        };
    }
}
