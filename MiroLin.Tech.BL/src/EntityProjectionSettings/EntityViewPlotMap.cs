/*
 * Maps EntityViewPlot to the ENTVIWPLOT table with NHibernate, caching the plot and its Charts set
 * read-write and leaving the PropertyPathInfo forms of its axes unmapped.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tools;
using NH = NHibernate.Criterion;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	public class EntityViewPlotMap : ClassMapping<EntityViewPlot> {

        public EntityViewPlotMap()
        {
            MappingConvention.TableName(this, "ENTVIWPLOT");
            Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
            // The entity cache does not hold collections, so without this cache the Charts set
            // would be loaded from the database even for a cached plot.
            Set(t => t.Charts, colmap => { colmap.Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); }); }, _ => { });

            // The axes are stored through their path-string properties, so these PropertyPathInfo
            // properties stay out of the table.
            MappingConvention.NotMapped<EntityViewPlot, PropertyPathInfo>(this, c => c.CategoryAxis_Info);
            MappingConvention.NotMapped<EntityViewPlot, PropertyPathInfo>(this, c => c.SeriesAxis_Info);
        }

    }
}
