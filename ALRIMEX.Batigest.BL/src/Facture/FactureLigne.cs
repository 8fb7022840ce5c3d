/*
 * Declares FactureLigne, the row type of Facture.Lignes, derived from CmpPsevdoOwned<long,
 * Facture> with a line number and a label. It comes with an empty validator and a mapping that
 * only enables read-write caching; its table, FACTURE_LN, is named in FactureNhibMap.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using ALRIMEX.Batigest.BL.Modularity;

namespace ALRIMEX.Batigest.BL.Facture
{
    [ClassId("90FC99A6-97A5-42D5-A907-B134DC74E41D")]
    public class FactureLigne : CmpPsevdoOwned<long, Facture>
    {
        /// <summary>
        /// Plain int that nothing here assigns or checks. Lignes is an ISet, which keeps no order,
        /// so any row order has to come from NumLig.
        /// </summary>
        public virtual int NumLig { get; set; }

        /// <summary>
        /// Unlike FraisLigne, this Libelle has no mapped length limit.
        /// </summary>
        public virtual string Libelle { get; set; }
    }
	
    #region BaseValidator

    public class FactureLigneValidator : ValidationDefEx<FactureLigne>
    {
        public FactureLigneValidator()
        {
        }
    }

    #endregion
    #region NhibernateMaps

    public class FactureLigneNhibMap : ClassMapping<FactureLigne>
    {
        public FactureLigneNhibMap()
        {
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion

}
