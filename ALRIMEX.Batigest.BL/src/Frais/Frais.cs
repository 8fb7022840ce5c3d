/*
 * Provides the generic Frais component that DevisFrais and FactureFrais specialize. It holds five
 * decimal amounts and a set of TLn lines, and is stored as a component of its owner. The owner
 * sits in Container, which is not mapped and is set by the owner's Frais accessors. Lignes
 * forwards Container to the evented-collection helpers as the owner of each line, so Container
 * must be set before Lignes is used. The generic validator checks every line, and the generic
 * component mapping names the line table from a base name each concrete map supplies.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using ALRIMEX.Batigest.BL.Modularity;

namespace ALRIMEX.Batigest.BL.Frais
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("DevisFrais", typeof(SR))]
    public class Frais<TDetailId, TDetailOwner, TLn> : Cmp
        where TDetailId : IEquatable<TDetailId>
        where TDetailOwner : class
        where TLn : FraisLigne<TDetailId, TDetailOwner>
    {

        private ISet<TLn> _lignes;
        private EventedSetWrapper<TLn> _wrappedLignes;

        /// <summary>
        /// Not persisted, and set only by the owners' Frais accessors. An instance created any
        /// other way holds null here and passes null as owner from Lignes.
        /// </summary>
        [SkipPropertyInMapping]
        protected internal virtual TDetailOwner Container { get; set; }

        /// <summary>
        /// The five amounts are independent stored values. Nothing in this class sums them or
        /// derives them from the lines' Montant.
        /// </summary>
        public virtual decimal MontantF { get; set; }

        public virtual decimal MontantMO { get; set; }

        public virtual decimal MontantMat { get; set; }

        public virtual decimal MontantDiv { get; set; }

        public virtual decimal MontantSst { get; set; }

        public virtual ISet<TLn> Lignes
        {
            // The owner passed is Container rather than this, so each line belongs to the owning
            // entity (a Devis or Facture), not to the component.
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TLn, TDetailId, TDetailOwner>(ref _lignes, ref _wrappedLignes, Container); }
            set { EventedCollectionExtensions.SetContainer<TLn, TDetailOwner>(ref _lignes, ref _wrappedLignes, value, Container); }
        }
    }

    public class FraisValidator<T, TDetailId, TDetailOwner, TLn> : ValidationDef<T>
        where T : Frais<TDetailId, TDetailOwner, TLn>
        where TDetailId : IEquatable<TDetailId>
        where TDetailOwner : class
        where TLn : FraisLigne<TDetailId, TDetailOwner>
    {
        public FraisValidator()
        {
            // HasValidElements runs each line's own validator over the elements of Lignes.
            Define(x => x.Lignes).HasValidElements();
        }
    }

    public class FraisNhibMap<T, TDetailId, TDetailOwner, TLn> : ComponentMapping<T>
        where T : Frais<TDetailId, TDetailOwner, TLn>
        where TDetailId : IEquatable<TDetailId>
        where TDetailOwner : class
        where TLn : FraisLigne<TDetailId, TDetailOwner>
    {
        public FraisNhibMap(string baseTableName)
        {
            // No separator is added: base "DEVIS_FRS" gives "DEVIS_FRSLN".
            this.TableName(x => x.Lignes, baseTableName + "LN");
        }
    }
}
