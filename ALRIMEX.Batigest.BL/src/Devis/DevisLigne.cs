/*
 * Defines a quote line entity with a line number and a label, tied to a Devis through its generic
 * base with a long key, plus its NHibernate by-code mapping, which turns on second-level caching,
 * and a validator that adds no constraints.
 */
using MiroLin.BL;
using MiroLin.Tools;
using NHibernate;
using Castle.Windsor;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;
using NHibernate.Validator.Constraints;

namespace ALRIMEX.Batigest.BL.Devis
{
#pragma warning disable 612

  #region DevisLigne
  [ClassId("46E14D8F-D2FD-413E-9546-EF1C13F4C125")]
  public class DevisLigne:CmpPsevdoOwned<long, Devis>
  {
    public virtual int NumLig { get; set; } // Numéro de ligne

    public virtual string Libelle { get; set; } // Libelle de la ligne
  }
  #endregion

  #region DevisLigneNhibMap
  public class DevisLigneNhibMap : ClassMapping<DevisLigne>
  {
    public DevisLigneNhibMap()
    {
      // ReadWrite cache usage lets cached lines be updated while NHibernate keeps the cache
      // consistent with committed changes.
      Cache(c => c.Usage(CacheUsage.ReadWrite));
    }
  }
  #endregion

  #region DevisLigneValidator
  public class DevisLigneValidator : ValidationDefEx<DevisLigne>
  {
    /// <summary>
    /// Empty, so validation relies only on what the base class applies.
    /// </summary>
    public DevisLigneValidator()
    {
    }
  }
  #endregion
    
#pragma warning restore 612

  }
