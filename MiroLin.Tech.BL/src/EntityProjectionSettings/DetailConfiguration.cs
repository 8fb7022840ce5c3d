using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>How the details of a view are laid out, and in the mode with pages the user's pages.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("393146A5-4C4C-483A-BAA6-068786FEF184")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class DetailConfiguration : EntityVersioned<long>
    {
        private ISet<DetailPageConfiguration> _pages;
        private EventedSetWrapper<DetailPageConfiguration> _wrappedPages;

        public virtual DetailMode Mode { get; set; }

        /// <summary>The details load with the rows of the grid rather than when a row is opened.</summary>
        public virtual bool LoadImmediately { get; set; }

        /// <summary>A page added here belongs to this configuration and is stored with it.</summary>
        public virtual ISet<DetailPageConfiguration> Pages
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<DetailPageConfiguration, long, DetailConfiguration>(ref _pages, ref _wrappedPages, this);
            set => EventedCollectionExtensions.SetContainer(ref _pages, ref _wrappedPages, value, this);
        }
    }

    /// <summary>A page of details: the detail grids placed on it show under its name.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6C475CF7-5219-4F1E-AFE6-76E94E442D32")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class DetailPageConfiguration : CmpPsevdoOwned<long, DetailConfiguration>
    {
        public virtual string Name { get; set; }
        public virtual int Order { get; set; }
    }
}
