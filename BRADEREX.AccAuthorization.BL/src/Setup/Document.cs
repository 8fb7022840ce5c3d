/*
 * Defines Document, an entity with a code, a description and a required attached file store. Its
 * mapping links the store through a unique many-to-one with full cascade, so each document owns
 * its store. The validator requires a unique, non-empty code and a store. An entity configuration
 * keeps code and store out of batch updates.
 */
using System.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.AccAuthorization.BL.Setup
{
	[DisplayResource(new[] { typeof(SR), typeof(MiroLin.Tech.BL.SR) })]
	[DisplayEntityName("Document", typeof(SR))]
	[ClassId("4B59A3BB-A0B2-4F13-8984-EF04B6900C14")]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryAuth), EntityUsage.AllPossible, false, 20)]
	public class Document : EntityWithWarnAndXEye<long>, IEntityWithAttachment<AttachedFileStore>
	{
	  // Being const, this value is compiled into any code that reads it.
	  public const string ATTACHMENT_TYPE = "OFFICIAL_DOCUMENT";

		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
	  public virtual AttachedFileStore FileStore { get; set; }
	}

	public class DocumentValidator : ValidationDefEx<Document>
	{
		public DocumentValidator()
		{
			DefineUniqueIndex(x => x.Code);
			Define(e => e.Code).NotNullableAndNotEmpty();
			// A document cannot be saved without a file store; combined with the cascade below,
			// the store is saved together with it.
			Define(e=>e.FileStore).NotNullable();
		}
	}

	[ClassId("A1A804B4-0B57-4B32-9677-6180702FB31B")]
	public class DocumentRights : CrudRights<Document>
	{
		public override string NodeName { get { return SR.Document; } }
	}

	public class DocumentRightDef : RepositoryFunctionalRightDef<Document, long, IRepositoryExtended<Document, long>, DocumentRights>
	{
	}

	public class DocumentNhibMap : ClassMapping<Document>
	{
		public DocumentNhibMap()
		{
			this.TableName("DOC");
			// Cascade.All carries save, update and delete from the document to its store.
			// Unique(true) puts a unique constraint on the foreign key, so no two documents can
			// share one store.
			ManyToOne(e => e.FileStore, map =>
			                            {
                                    map.Cascade(Cascade.All);
                                    map.Unique(true);
                                  });
		}
	}
  /// <summary>
  /// Code and FileStore are excluded from batch update, so they change only through edits of a
  /// single document.
  /// </summary>
  public class DocumentConfiguration: EntityConfiguration<Document>
  {
    protected override void Initialize()
    {
      Define(c => c.Code).SetExcludeFromBatchUpdate();
      Define(c => c.FileStore).SetExcludeFromBatchUpdate();
    }
  }
}
