/*
 * Maps Account to the ACC table with ACC_ prefixed columns through the joined base map and stores
 * the Identifiers set in table ACC_IDNT.
 */
#region using

using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.Tools;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountJoinedNhibMap : AccountBaseJoinedNhibMap<Account, long>
    {
        public const string TABLE_NAME = "ACC";
        public const string TABLE_PREFIX = TABLE_NAME + "_";
        public AccountJoinedNhibMap()
            : base(TABLE_NAME, TABLE_PREFIX)
        {
            this.TableName<Account, ISet<BankAccountIdentifierC>>(x => x.Identifiers, "ACC_IDNT");
            // Groups is a many-to-many set marked inverse, so the other side owns the link rows.
            Set(x => x.Groups, colmap => { colmap.Inverse(true); }, map => { map.ManyToMany(); });

        }
    }
}
