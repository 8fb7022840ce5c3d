/*
 * Specializes FraisLigne for lines owned by Facture with long ids. The empty validator and mapping
 * inherit everything, including the 100-character Libelle limit, and FactureFraisNhibMap names the
 * line table from the owner side.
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
    [DisplayEntityName("FactureFraisLigne", typeof(SR))]
    [ClassId("E3F06D74-6B48-4F66-9087-2030A01F888B")]
    public class FactureFraisLigne : Batigest.BL.Frais.FraisLigne<long, Facture>
    {

    }

    public class FactureFraisLigneValidator : FraisLigneValidator<FactureFraisLigne, long, Facture>
    {
        public FactureFraisLigneValidator()
        {
        }
    }

    public class FactureFraisLigneNhibMap : FraisLigneNhibMap<FactureFraisLigne, long, Facture>
    {
        public FactureFraisLigneNhibMap()
        { }
    }
}
