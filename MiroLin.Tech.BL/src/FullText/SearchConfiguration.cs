/*
 * Declares the search configuration entity, its CRUD rights node, and a repository that adds one
 * default configuration when the table holds none.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.FullText
{
    /// <summary>A configuration of the full-text search; the active one is used.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6B1E4D27-8C35-4F90-A2D7-3E5C9B14F082")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class SearchConfiguration : Entity<int>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual bool IsActive { get; set; }
    }

    /// <summary>
    /// CRUD rights on SearchConfiguration, shown under the localized entity name.
    /// </summary>
    public class SearchConfigurationRights : Security.Rights.CrudRights<SearchConfiguration>
    {
        public override string NodeName => SR.EntityName_SearchConfiguration;
    }

    public interface ISearchConfigurationRepository : IRepository<SearchConfiguration, int>
    {
        /// <summary>Stores the default configuration, active, when none is stored.</summary>
        void SynchronizeDefaultConfigsWithDB();
    }

    public class SearchConfigurationRepository : RepositoryExtended<SearchConfiguration, int>, ISearchConfigurationRepository
    {
        public void SynchronizeDefaultConfigsWithDB()
        {
            // Any stored configuration, active or not, skips this step, so the default is written
            // only to an empty table and is never made active again later.
            if (!Queryable.Any())
                Update(new SearchConfiguration { Code = "DEFAULT", Description = "Default search configuration", IsActive = true });
        }
    }
}
