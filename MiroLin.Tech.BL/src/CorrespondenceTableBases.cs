/*
 * Provides generic bases for correspondence tables stored through NHibernate: a versioned
 * container that owns a set of rows, the row type with two many-to-many code sets and grouping
 * settings, the row's class mapping, and an entity tree comparer over the row's properties. Each
 * concrete table fixes the four type arguments, and the container and row types refer to each
 * other through TContainer and TRow.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL
{
    /// <summary>A correspondence table: rows pairing a left code (a bank transaction code) with a right code.</summary>
    public abstract class BaseCorrespondencesContainer<TContainer, TRow, TLeft, TRight> : EntityVersioned<long>
        where TContainer : BaseCorrespondencesContainer<TContainer, TRow, TLeft, TRight>
        where TRow : BaseSingleCorrespondenceTable<TContainer, TLeft, TRight>
        where TLeft : class where TRight : class
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// Backing fields passed by reference to the EventedCollectionExtensions helpers, which may
        /// assign either of them; code should go through Correspondences.
        /// </summary>
        private ISet<TRow> _correspondences;
        private EventedSetWrapper<TRow> _wrappedCorrespondences;

        // Rows added through this set are attached to this table as their owner.
        public virtual ISet<TRow> Correspondences
        {
            // The cast to TContainer needs each concrete table to name itself as TContainer,
            // because the type constraint alone does not guarantee it.
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TRow, long, TContainer>(ref _correspondences, ref _wrappedCorrespondences, (TContainer)this); }
            // A new set is handed to SetContainer with the same two fields rather than stored
            // directly, so it gets the same owner handling as the getter.
            set { EventedCollectionExtensions.SetContainer(ref _correspondences, ref _wrappedCorrespondences, value, (TContainer)this); }
        }
    }

    /// <summary>One row: which left codes match which right codes, how each side is grouped, up to how many entries a group holds.</summary>
    public abstract class BaseSingleCorrespondenceTable<TContainer, TLeft, TRight> : CmpPsevdoOwned<long, TContainer>
        where TContainer : class where TLeft : class where TRight : class
    {
        /// <summary>
        /// Both code sets start empty, so a new row never holds null sets.
        /// </summary>
        public virtual ISet<TLeft> LeftMap { get; set; } = new HashSet<TLeft>();
        public virtual ISet<TRight> RightMap { get; set; } = new HashSet<TRight>();
        public virtual CorrespondenceGroupingType LeftGroupingType { get; set; }
        public virtual CorrespondenceGroupingType RightGroupingType { get; set; }
        public virtual bool UseSmartGrouping { get; set; }
        /// <summary>
        /// Held as a byte, so it ranges from 0 to 255; a new row starts at 1.
        /// </summary>
        public virtual byte MaxGroupCapacity { get; set; } = 1;
    }

    public abstract class BaseSingleCorrespondenceTableNhibMap<TRow, TContainer, TLeft, TRight> : ClassMapping<TRow>
        where TRow : BaseSingleCorrespondenceTable<TContainer, TLeft, TRight>
        where TContainer : class where TLeft : class where TRight : class
    {
        protected BaseSingleCorrespondenceTableNhibMap()
        {
            // Every row needs an owning table in the database.
            ManyToOne(x => x.Owner, m => m.NotNullable(true));
            // With Inverse(false), this side writes the many-to-many link rows when the row is
            // saved, and the same holds for RightMap.
            Set(x => x.LeftMap, c => c.Inverse(false), r => r.ManyToMany());
            Set(x => x.RightMap, c => c.Inverse(false), r => r.ManyToMany());
        }
    }

    public abstract class BaseSingleCorrespondenceTableTreeComparer<TRow, TContainer, TLeft, TRight> : EntityTreeComparer<TRow>
        where TRow : BaseSingleCorrespondenceTable<TContainer, TLeft, TRight>
        where TContainer : class where TLeft : class where TRight : class
    {
        /// <summary>
        /// Builds one sort group, lets ConfigureMainGrp fill it, and then adds it through
        /// AddBeforeOtherGroup.
        /// </summary>
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TRow>();
            ConfigureMainGrp(mainGrp);
            AddBeforeOtherGroup(mainGrp);
        }

        /// <summary>
        /// An override that leaves out the base call drops these six properties from the group.
        /// </summary>
        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TRow> mainGrp)
        {
            mainGrp.AddProperty(e => e.LeftMap);
            mainGrp.AddProperty(e => e.RightMap);
            mainGrp.AddProperty(e => e.LeftGroupingType);
            mainGrp.AddProperty(e => e.RightGroupingType);
            mainGrp.AddProperty(e => e.UseSmartGrouping);
            mainGrp.AddProperty(e => e.MaxGroupCapacity);
        }
    }
}
