/*
 * Models an intercompany banking chart: a code, a description, a default currency, a set of member
 * company rows and a set of links between companies, together with its JSON import/export
 * processing, CRUD rights and NHibernate mapping. GetPairs finds the one link that joins two
 * companies in either direction and returns that link's pairs. On import, the processor resolves
 * the currency and company references, empties every link's pairs and passes the links with the
 * default currency to GeneratePairs, then replaces each link with what the link repository's
 * Import returns. The mapping stores links as a many-to-many relation in INTC_CH_2_LNK, with
 * persist cascade from the chart.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Intercompany
{	
    /// <summary>
    /// Intercompany banking chart
    /// </summary>
    [ClassId("6B4DA56A-E3C6-41E3-9B5A-805DF12ABBAA")]
    [DisplayResource(typeof(GeneralSetup.BL.SR))]
    [LookupEntity(false)]
    [DisplayEntityName("IntercoChart", typeof(GeneralSetup.BL.SR))]
    [EntityCategory(typeof(Modularity.InHouseBankingCategoryCash), EntityUsage.AllPossible, false, 100)]
    public class IntercoChart : EntityWithWarnAndXEye<long>
    {
        /// <summary>
        /// Backing set for Companies; Companies hands out the evented wrapper held in
        /// _wrapedCompanies rather than this set.
        /// </summary>
        private ISet<IntercoChartCmp> _companies;
        private EventedSetWrapper<IntercoChartCmp> _wrapedCompanies;
        private ISet<IntercoChartLink> _links;

        /// <summary> Code </summary>
        public virtual string Code { get; set; }

        /// <summary> Description </summary>
        public virtual string Description { get; set; }

        /// <summary> Default Currency </summary>
        public virtual Currency DefaultCcy { get; set; }

        /// <summary> Companies </summary>
        public virtual ISet<IntercoChartCmp> Companies
        {
            // The getter goes through ConfigureRelationForMasterDetail on both backing fields with
            // this chart as master, and the setter uses SetContainer on the same pair of fields.
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<IntercoChartCmp, long, IntercoChart>(ref _companies, ref _wrapedCompanies, this); }
            set { EventedCollectionExtensions.SetContainer(ref _companies, ref _wrapedCompanies, value, this); }
        }

        /// <summary> Links </summary>
        public virtual ISet<IntercoChartLink> Links
        {
            // Lazily creates an empty set, so the getter does not return null even after Links was
            // set to null.
            get { return _links ?? (_links = new HashSet<IntercoChartLink>()); }
            set { _links = value; }
        }

        /// <summary>
        /// Direction does not matter: a link from A to B also answers a query from B to A.
        /// SingleOrDefault throws if more than one link connects the two companies, and the result
        /// is null when none does.
        /// </summary>
        public virtual IEnumerable<IntercoChartLinkPair> GetPairs(Company cmpFrom, Company cmpTo)
        {
            IntercoChartLink link = Links.SingleOrDefault(x =>
                   x.From.Id == cmpFrom.Id && x.To.Id == cmpTo.Id ||
                   x.From.Id == cmpTo.Id && x.To.Id == cmpFrom.Id);

            return link?.Pairs;
        }
    }

    public class IntercoChartJSONImportExportProcessor : JSONImportExportProcessor<IntercoChart, long>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<IntercoChart, long>                 entityWithExtenders,
                                                                           JsonImportDetailsModelItem                  importConfigItem,
                                                                           JSONStorage                                 storage,
                                                                           JsonImportDetailsModel                      importModel,
                                                                           MiroLin.Tech.BL.ExportImport.Excel.ImportContext importContext)
        {
            // Checked before the entity, so a null context throws even when there is no entity to
            // import.
            if(importContext == null) throw new System.ArgumentNullException("importContext");

            var ent = entityWithExtenders?.Entity;

            if(ent == null)
            {
                return;
            }

            var linkRep = IocContainer.Get<IRepository<IntercoChartLink, long>>();

            // The currency is matched by Id, while company rows below are matched by their
            // company's Code.
            ent.DefaultCcy = importContext.ResolveEntity(ent.DefaultCcy,	e => e.Id, true);

            ent.Companies.ForEach(c =>
            {
                // Each company row drops the Id it carried in the export, and its Cmp reference is
                // resolved by Code.
                c.Id = 0;
                c.Cmp = importContext.ResolveEntity(c.Cmp, cc => cc.Code, true);
            });

            List<IntercoChartLink> links = new List<IntercoChartLink>();

            // Pairs are emptied first so that GeneratePairs starts from empty lists on every link.
            ent.Links.ForEach(l => l.Pairs.Clear());

            // Only the chart's default currency is passed, as a one-element list.
            IocContainer.Get<IIntercoChartRepository>().GeneratePairs(ent.Links.ToList(), new List<Currency> { ent.DefaultCcy });
            
            // Imported links go into a separate list because the set cannot be changed while
            // ForEach enumerates it; it is then cleared and refilled with the imported instances.
            ent.Links.ForEach(l => links.Add(linkRep.Import(l)));
            ent.Links.Clear();
            links.ForEach(l => ent.Links.Add(l));
        }
    }

    public class IntercoChartJSONExportImportConfiguration : JSONExportImportConfiguration<IntercoChart>
    {
        public override void Init()
        {
            // Both export and import of charts are enabled.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    [ClassId("DACE0FE5-5E25-4D77-AC19-4B5C6A35D883")]
    public class IntercoChartRights : CrudRights<IntercoChart>
    {
        /// <summary>
        /// The rights node takes its display name from the IntercoChart resource string.
        /// </summary>
        public override string NodeName { get { return GeneralSetup.BL.SR.IntercoChart; } }
    }

    public class IntercoChartRightDef:RepositoryFunctionalRightDef<IntercoChart, long, IRepositoryExtended<IntercoChart, long>, IntercoChartRights>
    {
    }

    public class IntercoChartNHibMap : ClassMapping<IntercoChart>
    {
        public IntercoChartNHibMap()
        {
            // The chart table, the company detail table and the chart-to-link join table.
            this.TableName("INTC_CHRT");
            this.TableName(x => x.Companies, "INTC_CH_CMP");
            this.TableName(x => x.Links, "INTC_CH_2_LNK");

            Set(x => x.Links, colmap =>
            {
                // Not inverse: the chart side owns the many-to-many rows in INTC_CH_2_LNK; a new link the chart's card made is saved with it.
                colmap.Inverse(false);
                // Persist cascade saves links that were added to the chart along with the chart.
                colmap.Cascade(Cascade.Persist);
            }, map =>
            {
                map.ManyToMany();
            });

            // Charts use the second-level cache in read-write mode.
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
}
