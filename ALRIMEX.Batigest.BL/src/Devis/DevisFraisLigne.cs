/*
 * Specializes FraisLigne for lines owned by Devis with long ids. The validator adds no rules, and
 * the mapping inherits only the 100-character Libelle limit from FraisLigneNhibMap.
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
    [DisplayEntityName("DevisFraisLigne", typeof(SR))]
    [ClassId("B2C7E154-FDCA-44B7-9219-1F10AF2A9C9B")]
    public class DevisFraisLigne : Batigest.BL.Frais.FraisLigne<long, Devis>
    {
    }
    
    public class DevisFraisLigneValidator : FraisLigneValidator<DevisFraisLigne, long, Devis>
    {
        public DevisFraisLigneValidator()
        {
        }
    }

    /// <summary>
    /// The line table name is set from the owner side by DevisFraisNhibMap, not here.
    /// </summary>
    public class DevisFraisLigneNhibMap : FraisLigneNhibMap<DevisFraisLigne, long, Devis>
    {
        public DevisFraisLigneNhibMap()
        { }
    }
}
