/*
 * Defines the GlAccount entity, an account with a code, a GL number, an owning company and a
 * currency, plus its rights node, NHibernate mapping to table GLACC with read-write caching,
 * validation, configuration and import support. Validation requires Code, GlNumber, AccOwner and
 * Currency, keeps Code unique, and during business-logic validation queries the repository to
 * reject a second account with the same owner and GL number. For import, GlAccountImportLookup
 * resolves an account from the imported GL number and owner company code and reports localized
 * errors when no match exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    [DisplayEntityName("GLAccount", typeof (SR))]
		[ClassId("7A5D028B-9108-49C0-87EF-1A6E8FF4848C")]
      [LookupEntity(false)]
		[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, order: 30)]
		public class GlAccount : EntityWithWarnAndXEye<Int64>, IEntityWithCode, MiroLin.BL.Envers.IModificationTimeStamps
		{
		#region Constructors
		public GlAccount()
		{
		}
		#endregion Constructors

		#region Own properties
		public virtual string Code {get; set; }
		public virtual string GlNumber {get; set; }
		public virtual string Description {get; set; }
		public virtual string Notes {get; set; }
		[PropertyTypeDisplayNameAsPropDisplayName]
		public virtual Company AccOwner { get; set; }
		public virtual Currency Currency { get; set; }
		public virtual DateTime CreationDateTime { get; set; }
		public virtual DateTime ModificationDateTime { get; set; }
		#endregion Own properties
		}

	#endregion Entity

	#region Entity class specific members
		public class GlAccountFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<GlAccount>
		{
			public GlAccountFTFields()
			{
			}
		}
		[ClassId("70CE9F42-06CA-48C0-BB7C-5D4983BEFC9D")]
    public class GlAccountRights : CrudRights<GlAccount>
    {
        public override string NodeName { get {return SR.GLAccount;} }
    }

    public class GlAccountRightDef : 
			RepositoryFunctionalRightDef<
					GlAccount,
					Int64,
					RepositorySecured<GlAccount, Int64>,
					GlAccountRights> { }
		public class GlAccountNhibMap : 
			ClassMapping<GlAccount>
		{
			public GlAccountNhibMap()
			{
                MappingConvention.TableName(this, "GLACC");
                this.Cache(c =>
                {
                    c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
                });
  	}
		}

		public class GlAccountValidator : MiroLin.BL.Validation.ValidationDefEx<GlAccount>
		{
			public GlAccountValidator()
			{
				// Code must be unique across all accounts, whereas GlNumber only has to be unique
				// per owning company, which the instance check below enforces.
				this.DefineUniqueIndex(x => x.Code);
				// Properties validators
				this.Define(x=>x.Code).NotNullableAndNotEmpty();
				this.Define(x=>x.GlNumber).NotNullableAndNotEmpty();
				this.Define(x=>x.AccOwner).NotNullable();
				this.Define(x=>x.Currency).NotNullable();
				// Business logic validator
				ValidateInstance.
					ByForBusinessLogicOnly((gla, validationContext) =>
					{
						bool result = true;

						// Resolves the repository from the IoC container on each validation and
						// looks for any other stored account with the same AccOwner and GlNumber;
						// the x.Id != gla.Id term keeps an already saved account from matching its
						// own row when it is revalidated. Because it hits the database it is
						// registered for business-logic validation only.
						if (MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<GlAccount, Int64>>().Queryable.
							    Any(x => x.AccOwner == gla.AccOwner && x.GlNumber == gla.GlNumber && x.Id != gla.Id))
						{
							result = false;
							// The error is added without a property path, so it applies to the
							// account as a whole rather than to GlNumber or AccOwner.
							validationContext.AddInvalid(SR.GLNumberAndCompanyMustBeUnique);
						}

						return result;

					});
			}
		}

		[ClassId("683E17D9-2413-45A1-A505-708DDC1DA6FC")]
    public class GlAccountUDF : EntityUDF<GlAccount, Int64> { }

    public class GlAccountUDFNhibMap : EntityUDFNhibMap<GlAccountUDF, GlAccount, Int64> { }

    public class GlAccountUDFValidator : EntityUDFValidator<GlAccountUDF, GlAccount, Int64> { }


    public class GlAccountConfiguration : EntityConfiguration<GlAccount>
    {
        protected override void Initialize()
        {
#pragma warning disable 7029
            // Code is left out of batch updates, so bulk edits cannot rewrite account codes.
            Define<string>(c => c.Code).SetExcludeFromBatchUpdate();
#pragma warning restore 7029
        }
    }
	#endregion Entity class specific members

	#region Export Import
		public class GlAccountExportImportFields: MiroLin.Tech.BL.ExportImport.ExportImportFieldsConfig<GlAccount>
		{
			public GlAccountExportImportFields(){
				Required(e => e.Code);
				Required(e => e.GlNumber);
        // Currency is required both as a reference and through its Id path.
        Required(e => e.Currency);
        Required(e => e.Currency.Id);
				Convertable(e => e.GlNumber);
			}
		}

		[MiroLin.BL.Localization.DisplayEntityName("GlAccountImportLookup", typeof(SR))]
		internal class GlAccountImportLookup : MiroLin.Tech.BL.ExportImport.ImportLookup<GlAccount>
		{
			public const string NAME = "GlAccountLookup";

			public override string Name
			{
				get
				{
					return NAME;
				}
			}

			/// <summary>
			/// Static, so it is built once on first access and shared by all lookup instances. The
			/// order matters: GetResultingValue reads the GL number from the first field value and
			/// the company code from the last.
			/// </summary>
			private static MiroLin.Tech.BL.ExportImport.LookupDependentField[] _fieldsUsed;
			public override IReadOnlyList<MiroLin.Tech.BL.ExportImport.LookupDependentField> UsedEntityFields
			{
				get
				{
					if (_fieldsUsed == null)
					{
						_fieldsUsed = new MiroLin.Tech.BL.ExportImport.LookupDependentField[]
								{
								    new MiroLin.Tech.BL.ExportImport.LookupDependentField(new MiroLin.BL.PropertyPathInfo((Expression<Func<GlAccount, object>>)(e => e.GlNumber)), "", false, false),
								    new MiroLin.Tech.BL.ExportImport.LookupDependentField(new MiroLin.BL.PropertyPathInfo((Expression<Func<GlAccount, object>>)(e => e.AccOwner.Code)), "", false, false),
								};
					}
					return _fieldsUsed;
				}
			}

			/// <summary>
			/// The lookup takes no parameters, so an empty dictionary is returned on each call.
			/// </summary>
			public override IDictionary<string, MiroLin.Tech.BL.ExportImport.LookupParam> GetParameters()
			{
				return new Dictionary<string, MiroLin.Tech.BL.ExportImport.LookupParam>();
			}

			protected override GlAccount GetResultingValue(IDictionary<string, object> fieldValues, IDictionary<string, object> paramValues, MiroLin.BL.PropertyPathInfo lookupEntityPathInfo, object importedMaster, out System.Collections.Generic.IList<MiroLin.Tech.BL.ExportImport.IImportError> errors)
			{
				errors = new System.Collections.Generic.List<MiroLin.Tech.BL.ExportImport.IImportError>();
				// If the caller did not supply exactly one value per used field (two), the lookup
				// gives up and returns null with an empty error list.
				if (UsedEntityFields.Count != fieldValues.Count)
				{ return null; }

				var repo = MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<GlAccount, long>>();

				// Relies on fieldValues enumerating in UsedEntityFields order: first entry
				// GlNumber, last entry AccOwner.Code. A value that is not a string becomes null
				// through the as cast.
				var companyCode = fieldValues.Last().Value as string;
				var glNumber = fieldValues.First().Value as string;

				// A match needs both the owner company code and the GL number to agree, because GL
				// numbers are unique only per company and may repeat across companies.
				var result = repo.Queryable.FirstOrDefault(x => x.AccOwner.Code == companyCode && x.GlNumber == glNumber);
				if (result != null)
				{ return result; }

				// No account has this combination, so report that the entity could not be resolved
				// by the two fields, passing the two field captions and the looked-up entity type
				// as message parameters.
				errors.Add(new MiroLin.Tech.BL.ExportImport.ImportError
				{
					Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Error,
					Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.Tech.BL.SR), "RejectDescrCannotResolveEntityByCombinationOfTwoFields")
					{
						LocalizationParams = new List<MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>
						                     {
                                 new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(BRADEREX.GeneralSetup.BL.SR.GlNumber),
																 new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(BRADEREX.GeneralSetup.BL.SR.Company + " " + BRADEREX.GeneralSetup.BL.SR.Code),
																 new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(lookupEntityPathInfo.PropertyEntityType),
																}
			}.Serialize(),
					PropertyName = lookupEntityPathInfo
				});

				// A second, GL-number-only query tells the cases apart: if the number exists under
				// some other company only the combination error is reported; if it exists nowhere,
				// a not-resolved error is added too. For example, importing number 4000 for
				// company A when it exists only for company B yields one error; if 4000 exists for
				// no company, two.
				var resultForOneField = repo.Queryable.FirstOrDefault(x => x.GlNumber == glNumber);
				if (resultForOneField == null)
				{
					errors.Add(this.CreateNotResolvedError(lookupEntityPathInfo));
				}

				// Every unresolved case returns null; the caller learns the reason only through
				// errors.
				return null;
			}

			/// <summary>
			/// Defaults to true, so the lookup is treated as required unless a caller sets it
			/// otherwise.
			/// </summary>
			public override bool IsRequired { get; set; } = true;
		}
	#endregion Export Import

	#region System extensions
	#endregion System extensions
	}
