/*
 * Binds the generic Frais component to Devis. DevisFrais fixes long ids, the Devis owner and
 * DevisFraisLigne lines. Its validator and component mapping reuse the generic ones unchanged,
 * supplying only the base table name.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using ALRIMEX.Batigest.BL.Frais;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;

namespace ALRIMEX.Batigest.BL.Devis
{
    [DisplayEntityName("DevisFrais", typeof(SR))]
    [ClassId("6A95D128-D751-426D-A3A3-3B3E91648B4E")]
    public class DevisFrais : Batigest.BL.Frais.Frais<long, Devis, DevisFraisLigne>
    {
    }

    public class DevisFraisValidator : FraisValidator<DevisFrais, long, Devis, DevisFraisLigne>
    {
        public DevisFraisValidator()
        {
        }
    }

    public class DevisFraisNhibMap : FraisNhibMap<DevisFrais, long, Devis, DevisFraisLigne>
    {
        /// <summary>
        /// FraisNhibMap appends "LN" with no separator, so the line table is DEVIS_FRSLN.
        /// </summary>
        public DevisFraisNhibMap()
            : base("DEVIS_FRS")
        {
        }
    }
}
