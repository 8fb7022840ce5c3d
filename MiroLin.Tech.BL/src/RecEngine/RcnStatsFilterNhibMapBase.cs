/*
 * NHibernate mapping base for a statistics filter: the filter's own table comes from the
 * constructor, and its Accounts and Users sets go to many-to-many link tables named after it, e.g.
 * FLT2ACC and FLT2USR for a table FLT.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Maps a statistics filter and its accounts and users as owned many-to-many links named after its table.</summary>
    public abstract class RcnStatsFilterNhibMapBase<TFilter, TAccount, TRcnFilterType, TFRContainer> : BaseEntityFilterParametersNHibMap<TFilter>
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TFRContainer : FunctionalRightsContainer
    {
        protected RcnStatsFilterNhibMapBase(string tableName) : base(tableName)
        {
            TableName(x => x.Accounts, tableName + "2ACC");
            TableName(x => x.Users, tableName + "2USR");
            // Inverse(false) makes the filter the owning side of both sets, so saving it writes
            // the link rows.
            Set(x => x.Accounts, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.Users, c => c.Inverse(false), m => m.ManyToMany());
        }
    }
}
