using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Declares, at start, the policies of a repository's methods: reading needs the read right of TRights,
    /// saving the create (new entity) or update right, deleting the delete right.
    /// </summary>
    public class RepositoryFunctionalRightDef<TEntity, TId, TRepository, TRights> : IFunctionalRightDefiner
        where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        where TRepository : IRepository<TEntity, TId> where TRights : FunctionalRightsContainer
    {
        public RepositoryFunctionalRightDef()
        {
            ConfigureReadRights(Methods("Get"));
            ConfigureCreateUpdateRights(Methods("Update", "SaveOrUpdate"));
            ConfigureDeleteRights(Methods("Delete"));
        }

        /// <summary>The methods of IRepository&lt;TEntity, TId&gt; whose names start with one of the prefixes, as called on TRepository.</summary>
        protected static IFunctionalRightConfigurer Methods(params string[] prefixes) =>
            new FunctionalRightMethods(typeof(TRepository), typeof(IRepository<TEntity, TId>).GetMethods().Where(m => prefixes.Any(p => m.Name.StartsWith(p, StringComparison.Ordinal))));

        protected virtual IFunctionalRightConfigurer ConfigureReadRights(IFunctionalRightConfigurer policyContainer) =>
            policyContainer.RequireFunctionalRight<TRights>(typeof(ReadRight));

        protected virtual IFunctionalRightConfigurer ConfigureCreateUpdateRights(IFunctionalRightConfigurer policyContainer) =>
            policyContainer.RequireAllConditionalRightRight<TRights>(
                (typeof(CreateRight), e => e == null || e.IsTransient() ? CheckRightsMode.Check : CheckRightsMode.NoCheck, true),
                (typeof(UpdateRight), e => e != null && !e.IsTransient() ? CheckRightsMode.Check : CheckRightsMode.NoCheck, true));

        protected virtual IFunctionalRightConfigurer ConfigureDeleteRights(IFunctionalRightConfigurer policyContainer) =>
            policyContainer.RequireFunctionalRight<TRights>(typeof(DeleteRight));

        /// <summary>The delete rights also for another method of the repository (a call named in the expression).</summary>
        protected IFunctionalRightConfigurer ConfigureDeleteRights(System.Linq.Expressions.Expression<Action<TRepository>> method) =>
            ConfigureDeleteRights(new FunctionalRightMethods(typeof(TRepository), new[] { ((System.Linq.Expressions.MethodCallExpression)method.Body).Method }));
    }
}
