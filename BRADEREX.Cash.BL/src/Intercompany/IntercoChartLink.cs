/*
 * Models a link from one company to another, owning a set of pairs that are persisted with it. The
 * Pairs getter wraps the backing set so that one callback sets each pair's Owner to this link and
 * the other clears it to null. The mapping stores links in INTC_LINK and pairs in INTC_PAIR,
 * cascading every operation to the pairs.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityConfiguration;

namespace BRADEREX.Cash.BL.Intercompany
{
    [ClassId("5DCE4A4B-A26A-495A-8C6F-0E5A18599A27")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("IntercoChartLink", typeof(SR))]
    [EntityCategory(typeof(InHouseBankingCategoryCash), EntityUsage.AllPossible)]
    public class IntercoChartLink : EntityVersioned<long>
    {
        private ISet<IntercoChartLinkPair> _pairs;
        private EventedSetWrapper<IntercoChartLinkPair> _wrappedPairs;

        public virtual Company From { get; set; }
        public virtual Company To { get; set; }
        public virtual ISet<IntercoChartLinkPair> Pairs
        {
            get
            {
                // The wrapper is built from the two ref fields, so the Owner callbacks fire only
                // for changes made through this property, not through _pairs directly.
                return EventedCollectionExtensions.ConfigureRelation<IntercoChartLinkPair, IntercoChartLink>(ref _pairs, ref _wrappedPairs, (x, _) => { x.Owner = this; }, (x, _) => { x.Owner = null; });
            }
            set
            {
                // Assigning a new set goes through SetContainer, which takes the owner and both
                // fields, rather than writing _pairs directly.
                EventedCollectionExtensions.SetContainer(ref _pairs, ref _wrappedPairs, value, this);
            }
        }
    }

    public class IntercoChartLinkRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<IntercoChartLink, long, MiroLin.Tech.BL.IRepositoryExtended<IntercoChartLink, long>, IntercoChartRights>
    {

    }

    public class IntercoChartLinkNHibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<IntercoChartLink>
    {
        public IntercoChartLinkNHibMap()
        {
            this.TableName("INTC_LINK");
            this.TableName(x => x.Pairs, "INTC_PAIR");
            // Cascade.All saves and deletes the pairs together with their link, so pairs need no
            // separate repository calls.
            Set(x => x.Pairs, colmap => colmap.Cascade(NHibernate.Mapping.ByCode.Cascade.All), relt => { });
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

}
