/*
 * Defines CorrespondenceType, a versioned setup entity with a short key, a code and a description,
 * together with its full-text container and CRUD rights. It is mapped to table CORRTP with a
 * read-write cache. The validator requires a unique code and non-empty values for both code and
 * description.
 */
using System.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;

using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.AccAuthorization.BL.Setup
{
  /// <summary>
  /// Display texts are looked up in the GeneralSetup resources as well as this module's SR.
  /// </summary>
  [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
  [DisplayEntityName("CorrespondenceType", typeof(SR))]
  [ClassId("CBC48A89-CDF9-4B4F-A84B-D9F178F529AF")]
  [ExcludeFromBatchUpdate]
  [LookupEntity(false)]
  [EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, false, 60)]
  public class CorrespondenceType : EntityVersioned<short>
  {
    public virtual string Code { get; set; }
    public virtual string Description { get; set; }
  }

  /// <summary>
  /// Представляет полнотекстовый индекс по полям CorrespondenceType.
  /// </summary>
  public class CorrespondenceTypeFTFields : FullTextFieldsContainer<CorrespondenceType>
  {
  }

  [ClassId("537AFA02-51F3-4C0B-A274-E6E56C27815E")]
  public class CorrespondenceTypeRights : CrudRights<CorrespondenceType>
  {
    public override string NodeName { get { return SR.CorrespondenceType; } }
  }

  /// <summary>
  /// Binds the short-keyed extended repository to CorrespondenceTypeRights.
  /// </summary>
  public class CorrespondenceTypeRightDef : RepositoryFunctionalRightDef<CorrespondenceType, short, IRepositoryExtended<CorrespondenceType, short>, CorrespondenceTypeRights>
  {
  }


  public class CorrespondenceTypeNhibMap : ClassMapping<CorrespondenceType>
  {
    /// <summary>
    /// Only the table name and cache usage are set here; no property is mapped explicitly in this
    /// constructor.
    /// </summary>
    public CorrespondenceTypeNhibMap()
    {
      this.TableName("CORRTP");

      // - caching
      Cache(c => c.Usage(CacheUsage.ReadWrite));
    }
  }


  public class CorrespondenceTypeValidator : ValidationDefEx<CorrespondenceType>
  {
    public CorrespondenceTypeValidator()
    {
      //Свойство Code должно быть уникальным
      DefineUniqueIndex(x => x.Code);
      
      Define(x => x.Code).NotNullableAndNotEmpty();
      Define(x => x.Description).NotNullableAndNotEmpty();

    }
  }
}
