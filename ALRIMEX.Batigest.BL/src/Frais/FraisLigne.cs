/*
 * Defines the generic line type of Frais, derived from CmpPsevdoOwned with owner type TOwner,
 * holding a line number, a label, a quantity and two decimals, Deb and Montant. Alongside it are a
 * validator that adds no rules and a mapping that only caps Libelle. The concrete line classes for
 * Devis and Facture derive from these three without adding members.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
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
    [DisplayEntityName("FraisLigne", typeof(SR))]
    public class FraisLigne<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>
        where TId : IEquatable<TId>
    {
        public virtual int NumLig { get; set; }

        public virtual string Libelle { get; set; }

        /// <summary>
        /// Qte, Deb and Montant are stored as given. Nothing here computes Montant from Qte or
        /// checks signs.
        /// </summary>
        public virtual decimal Qte { get; set; }

        public virtual decimal Deb { get; set; }

        public virtual decimal Montant { get; set; }

    }

    public class FraisLigneValidator<T, TId, TOwner> : ValidationDef<T>
        where T : FraisLigne<TId, TOwner>
        where TId : IEquatable<TId>
    {
        public FraisLigneValidator()
        {
        }
    }

    public class FraisLigneNhibMap<T, TId, TOwner> : ClassMapping<T>
    where T : FraisLigne<TId, TOwner>
    where TId : IEquatable<TId>
    {
        public FraisLigneNhibMap()
        {
            // Caps the Libelle column at 100 characters for every concrete line type mapped
            // through this class.
            Property(x => x.Libelle, map => map.Length(100));
        }
    }
}
