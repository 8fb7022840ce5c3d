/*
 * Defines the account entity for intercompany use: a company account that also names a related
 * company and belongs to a set of account groups. The constructor sets the IsInterco flag on each
 * instance. The Groups property builds its collection through EventedCollectionExtensions, naming
 * AccountGroup.EntitiesInterco as the other side of the many-to-many relation. The attributes give
 * it a display name, mapping group, class id, category and lookup setting.
 */
namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    using BRADEREX.GeneralSetup.BL.Modularity;
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;
    using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
    using MiroLin.BL;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.BL.NhibTune;
    using MiroLin.Tech.BL.UDF;
    using MiroLin.BL.EntityConfiguration;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.EntityTree;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using System.Collections.Generic;
    using MiroLin.Tech.BL.FullText;

    

    /// <summary>
    /// Account used in Interco
    /// </summary>
    [DisplayResource(typeof(SR))]
    [MappingGroup("AccountsY")]
    [ClassId("176D9505-8181-47AF-8D3D-62095BB8DA9C")]
    [DisplayEntityName("IntercoAccount", typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(InHouseBankingCategoryStp), 
                    EntityUsage.AllPossible,
                    false,
                    11)]
    public class IntercoAccount : AccountBaseCompany
    {
        /// <summary>
        /// CROTR
        /// </summary>
        public IntercoAccount()
        {
            // IsInterco comes from the base class, and every instance built through this
            // constructor starts with it set to true.
            IsInterco = true;
        }


        /// <summary>
        /// Related company
        /// </summary>
        public virtual Company RelatedCmp { get; set; }

        #region groups
        /// <summary>
        /// Backing set for Groups, passed by ref to the helpers so they can assign it.
        /// </summary>
        private ISet<AccountGroup> _groups;
        /// <summary>
        /// Evented wrapper paired with _groups; the getter and the setter always pass both fields
        /// together.
        /// </summary>
        private EventedSetWrapper<AccountGroup> _wrapedGroups;


        /// <summary>
        /// AccGroups to which Account is belongs
        /// </summary>
        public virtual ISet<AccountGroup> Groups
        {
            get
            {
                // The getter returns the result of ConfigureRelationForPureMN on each read, and
                // the lambda picks EntitiesInterco as the opposite collection.
                return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _groups, ref _wrapedGroups, this,
                                                                              x => x.EntitiesInterco);
            }
            // The setter goes through SetContainer with the same two fields instead of assigning
            // _groups directly.
            set { EventedCollectionExtensions.SetContainer(ref _groups, ref _wrapedGroups, value, this); }
        }


        #endregion
    }
}
