/*
 * Defines the Folder entity, keyed by a string code, together with its CRUD rights node,
 * NHibernate mapping, validation, batch-update configuration and an Id-based equality comparer.
 * The mapping stores Folder in table FLDR with read-write second-level caching and leaves the
 * computed Name out of the schema. Validation requires a non-empty Description and rejects a
 * folder whose Company and Counterparty share the same Id. The configuration leaves Id out of
 * batch updates.
 */
using System;
using System.Collections.Generic;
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
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
	#region Entity

		[DisplayResource( typeof (SR))]
    [DisplayEntityName("Folder", typeof (SR))]
		[ClassId("4891F1E7-B3F1-4255-974C-8FE7FCBC2FB2")]
      [LookupEntity(false)]
		[EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible, order: 50)]
		public class Folder : EntityVersioned<string>, IEntityWithNaturalId
		{
		#region Constructors
		public Folder()
		{
		}
		#endregion Constructors

		#region Own properties
		[Display(Name = "Code", ResourceType = typeof (MiroLin.Tech.BL.SR))] 
		public override string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Read-only alias of Id with no storage of its own, which is why FolderNhibMap marks it
		/// NotMapped so NHibernate does not expect a column for it.
		/// </summary>
		public virtual string Name
		{
			get { return this.Id; }
		}
		public virtual string Description {get; set; }
		public virtual Currency Currency { get; set; }
		public virtual Company Company { get; set; }
		[Display(Name = "CounterParty", ResourceType = typeof(SR))]
		public virtual PartyBase Counterparty { get; set; }
		#endregion Own properties
		}

	#endregion Entity

	#region Entity class specific members
		[ClassId("39B0BB17-9DE7-46F7-A577-900FC65AF714")]
    public class FolderRights : CrudRights<Folder>
    {
        public override string NodeName { get {return SR.Folder;} }

    }

		public class FolderRightDef : 
			RepositoryFunctionalRightDef<
					Folder,
					string,
					IRepositoryExtended<Folder, string>,
					FolderRights> { }
		
		public class FolderNhibMap : 
      ClassMapping<Folder>
    {
        public FolderNhibMap()
        {
            MappingConvention.TableName(this, "FLDR");
            MappingConvention.NotMapped( this, x => x.Name);
            this.Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
        }
    }

    public class FolderValidator:
		EntityWithNaturalIdValidator<Folder>
    {
        public FolderValidator()
        {
            // Properties validators
            this.Define(x => x.Description).NotNullableAndNotEmpty();
            // Business logic validator

            this.ValidateInstance.By((folder, validationContext) =>
                                         {
                                             bool result = true;
                                             // The check applies only when both references are
                                             // set, so a folder missing either Company or
                                             // Counterparty passes. The comparison is by Id, not
                                             // by reference, so two distinct instances that carry
                                             // the same Id still fail.
                                             if (folder.Company != null && folder.Counterparty != null &&
                                                 folder.Company.Id == folder.Counterparty.Id)
                                             {
                                                 result = false;
                                                 // The error is attached to the Counterparty property
                                                 // so it is reported against that field rather than
                                                 // the whole folder.
                                                 validationContext.AddInvalid<Folder, PartyBase>(
                                                     SR.ErrorFolderCompanyAndCounterpartyMustBeDifferent,
                                                     a => a.Counterparty);
                                             }
                                             return result;
                                         });
        }
    }

	[ClassId("B88BE16B-532F-435D-BCC1-0F9AB3AABEE0")]
    public class FolderUDF : EntityUDF<Folder, string> { }

    public class FolderUDFNhibMap : EntityUDFNhibMap<FolderUDF, Folder, string> { }

    public class FolderUDFValidator : EntityUDFValidator<FolderUDF, Folder, string> { }


    public class FolderConfiguration : EntityConfiguration<Folder>
    {
        protected override void Initialize()
        {
            // Builds the expression c => c.Id by reflection, taking the get_Id accessor from
            // Entity<string>, and passes that lambda to Define so Id is excluded from batch
            // updates.
            var entity = Expression.Parameter(typeof (Folder), "c");
  #pragma warning disable 7029

            Define(Expression.Lambda<Func<Folder, string>>(Expression.Property(entity, typeof (Entity<string>).GetMethod("get_Id")), new ParameterExpression[] {entity})).SetExcludeFromBatchUpdate();

  #pragma warning restore 7029
        }
    }
	#endregion Entity class specific members

	#region System extensions

		public sealed class FolderEqualityComparer : System.Collections.Generic.EqualityComparer<Folder>
		{
		public override bool Equals(Folder x, Folder y)
		{
		// Equal when both are the same reference (including both null), unequal when only one is
		// null, otherwise compared by Id with ordinal string equality; two folders whose Ids are
		// both null count as equal.
		return object.ReferenceEquals(x,y) || (!object.ReferenceEquals(x,null) && !object.ReferenceEquals(y,null) && x.Id == y.Id);
		}
		public override int GetHashCode(Folder obj)
		{
		// Null folders and folders with a null Id all hash to the empty string's hash, which keeps
		// hashing consistent with Equals treating two null-Id folders as equal.
		if(obj != null && obj.Id != null)
		{
		return obj.Id.GetHashCode();
		}
		else
		{
		return string.Empty.GetHashCode();
		}
		}
		}

	#endregion System extensions
	}
