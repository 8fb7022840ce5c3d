/*
 * Binds the generic Frais component to Facture. FactureFrais fixes long ids, the Facture owner and
 * FactureFraisLigne lines. Its validator and component mapping reuse the generic ones, supplying
 * only the base table name.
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

namespace ALRIMEX.Batigest.BL.Facture
{
    [DisplayEntityName("FactureFrais", typeof(SR))]
    [ClassId("1C076D40-AFC8-424D-B0D9-E23E96F4681A")]
    public class FactureFrais : Batigest.BL.Frais.Frais<long, Facture, FactureFraisLigne>
    {
    }

    public class FactureFraisValidator : FraisValidator<FactureFrais, long, Facture, FactureFraisLigne>
    {
        public FactureFraisValidator()
        {
        }
    }

    public class FactureFraisNhibMap : FraisNhibMap<FactureFrais, long, Facture, FactureFraisLigne>
    {
        /// <summary>
        /// FraisNhibMap appends "LN" to this base name, so the line table becomes FACTURE_FRSLN.
        /// </summary>
        public FactureFraisNhibMap()
            : base("FACTURE_FRS")
        {
        }
    }
}
