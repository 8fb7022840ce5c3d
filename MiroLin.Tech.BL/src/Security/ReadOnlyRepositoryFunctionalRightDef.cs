using System;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>Rights of a repository the users only read (the system writes its records): reading needs ReadRight, nothing else is asked.</summary>
    public class ReadOnlyRepositoryFunctionalRightDef<TEntity, TId, TRepository, TRights> : RepositoryFunctionalRightDef<TEntity, TId, TRepository, TRights>
        where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        where TRepository : IRepository<TEntity, TId> where TRights : FunctionalRightsContainer
    {
        protected override IFunctionalRightConfigurer ConfigureCreateUpdateRights(IFunctionalRightConfigurer policyContainer) => policyContainer;

        protected override IFunctionalRightConfigurer ConfigureDeleteRights(IFunctionalRightConfigurer policyContainer) => policyContainer;
    }
}

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Marks a rights container whose entities may be printed (it grants PrintRight).</summary>
    public interface IPrintRights { }
}

namespace MiroLin.Tech.BL.BalanceEngine
{
    /// <summary>An entity (company, bank...) with its accounts and their currencies, for balances by that entity.</summary>
    public class AggregateEntityWithAccounts<TId>
    {
        public TId AggregateEntityId { get; set; }
        public string AggregateEntityCode { get; set; }
        public System.Collections.Generic.Dictionary<long, string> AccountsWithCurrencyDict { get; set; }
    }
}
