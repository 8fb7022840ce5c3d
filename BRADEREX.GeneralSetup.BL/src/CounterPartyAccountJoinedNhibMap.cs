/*
 * Maps CounterPartyAccount as a joined subclass in table ACC_CNTRP. It hands the table name and
 * prefix to the base account map, then names the branch code and branch country columns and the
 * identifiers collection table.
 */
using System.Linq.Expressions;

using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;

using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountJoinedNhibMap
        : AccountBaseJoinedNhibMap<CounterPartyAccount, long>
    {
        #region Constants

        public const string TABLE_NAME = "ACC_CNTRP";

        public const string TABLE_PREFIX = "ACC_CNTRP_";

        #endregion

        #region	Construction.

        public CounterPartyAccountJoinedNhibMap()
            : base(TABLE_NAME, TABLE_PREFIX)
        {
            // The casts let the shared convention helpers, which take a JoinedSubclassCustomizer,
            // act on this map.
            MappingConvention.BasePropName((JoinedSubclassCustomizer<CounterPartyAccount>)this, x => x.BranchCode, "BR_CODE");
            MappingConvention.BasePropName((JoinedSubclassCustomizer<CounterPartyAccount>) this, x => x.BranchCountry, "BR_CNTRY");
           MappingConvention.TableName((JoinedSubclassCustomizer<CounterPartyAccount>) this, x => x.Identifiers, "ACC_CNTRP_IDNT");
        }
        #endregion
    }
}
