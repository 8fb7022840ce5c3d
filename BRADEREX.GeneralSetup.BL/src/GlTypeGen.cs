/*
 * Defines the GlType entity, keyed by a 16-bit Id, with a code, description, notes and a
 * predefined flag, along with its rights node, NHibernate mapping to table GLSTTP with read-write
 * caching, validation, configuration and editability rule. Validation requires a non-empty, unique
 * Code and a non-empty Description, and the configuration keeps Code out of batch updates.
 * GlTypeEditability applies the generic predefined-description editability to this type.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
	#region Entity

		[DisplayResource( typeof (SR))]
    [DisplayEntityName("GlType", typeof (SR))]
		[ClassId("44FAD003-761A-4A72-AD45-991A3398B2CD")]
      [LookupEntity(false)]
		[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, order: 31)]
		public class GlType : EntityVersioned<Int16>, IEntityWithCode, IHasPredefinedDescription
		{
      /// <summary>
      /// A fixed Code value exposed as a const; C# compiles const values into every referencing
      /// assembly, so changing it requires rebuilding those assemblies as well.
      /// </summary>
      public const string SYSTECH_TYPE_CODE = "SYSTECH";

		#region Constructors
		public GlType()
		{
		}
		#endregion Constructors

		#region Own properties
		public virtual string Code {get; set; }
		public virtual string Description {get; set; }
		public virtual string Notes {get; set; }
		public virtual bool IsPredefined {get; set; }
		#endregion Own properties
		}

	#endregion Entity

	#region Entity class specific members
		public class GlTypeFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<GlType>
		{
			public GlTypeFTFields()
			{
			}
		}
		[ClassId("F0EA43E0-B1FE-4E48-A8DE-F8EFC2BE6BD0")]
    public class GlTypeRights : CrudRights<GlType>
    {
        public override string NodeName { get {return SR.GlType;} }
    }

    public class GlTypeRightDef : 
			RepositoryFunctionalRightDef<
					GlType,
					Int16,
					IRepositoryExtended<GlType, Int16>,
					GlTypeRights> { }
		public class GlTypeNhibMap : 
			ClassMapping<GlType>
		{
			public GlTypeNhibMap()
			{
                MappingConvention.TableName(this, "GLSTTP");
                this.Cache(c =>
                {
                    c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
                });
  	}
		}

		public class GlTypeValidator : MiroLin.BL.Validation.ValidationDefEx<GlType>
		{
			public GlTypeValidator()
			{
				// Properties validators
				this.Define(x=>x.Code).NotNullableAndNotEmpty();
				// Code acts as the natural key: it must be present and unique among all GlType
				// rows.
				this.DefineUniqueIndex(x=>x.Code);
				this.Define(x=>x.Description).NotNullableAndNotEmpty();
			}
		}

    public class GlTypeConfiguration : EntityConfiguration<GlType>
    {
        protected override void Initialize()
        {
#pragma warning disable 7029
            // Code is left out of batch updates, so bulk edits cannot rewrite type codes.
            Define<string>(c => c.Code).SetExcludeFromBatchUpdate();
#pragma warning restore 7029
        }
    }

    /// <summary>
    /// The generic base is closed over GlType with no overrides, so the editing rules for
    /// predefined records come entirely from BaseWithPredefinedDescrEditability.
    /// </summary>
    public class GlTypeEditability : BaseWithPredefinedDescrEditability<GlType> { }
	#endregion Entity class specific members

	#region System extensions
	#endregion System extensions

	#region Extension classes
	#endregion Extension classes
	}
