/*
 * Defines the operation type reference entity, with a code, a description and an owned set of
 * subtypes, along with its rights node, NHibernate mapping, validator and configuration. The
 * subtypes sit in a set that is exposed through an evented wrapper with this type as owner, and
 * they are mapped into a table of their own. The validator checks code and description first and
 * then checks the subtypes as a group, so one bad subtype fails the whole operation type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Criterion;
using NHibernate.Envers;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Тип операции
	/// </summary>
	[DisplayResource(new Type[] { typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR) })]
	[DisplayEntityName("AccountOperationType", typeof(SR))]
	[ClassId("D466A9F8-9A77-4E43-B3CF-60DB1DB6F27E")]
	[EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, order: 50)]
	[LookupEntity(false)]
	public class AccountOperationType : EntityVersioned<short>
	{
		#region Свойства
		/// <summary>
		/// Код типа операции
		/// </summary>
		public virtual string Code { get; set; }

		/// <summary>
		/// Описание типа операции
		/// </summary>
		public virtual string Description { get; set; }

		#region Set<AccountOperationSubType> SubTypes { get; set; }

		/// <summary>
		/// Записи подтипов этого типа операции
		/// </summary>
		private ISet<AccountOperationSubType> _subTypes;
		// Paired with _subTypes. The SubTypes accessors pass both fields by ref, together with
		// this entity, so change them only through those accessors.
		private EventedSetWrapper<AccountOperationSubType> _wrapedSubTypes;

		public virtual ISet<AccountOperationSubType> SubTypes
		{
			get
			{
				// Every read goes through the helper, which receives this entity as the master
				// side of the relation.
				return EventedCollectionExtensions.ConfigureRelationForMasterDetail<AccountOperationSubType, int, AccountOperationType>(ref _subTypes, ref _wrapedSubTypes, this);
			}
			set
			{
				// Assignment goes through SetContainer with the same two fields and this entity,
				// instead of overwriting _subTypes alone.
				EventedCollectionExtensions.SetContainer<AccountOperationSubType, AccountOperationType>(ref _subTypes, ref _wrapedSubTypes, value, this);
			}
		}
		#endregion
		#endregion
	}
	#endregion

	#region FullText

	/// <summary>
	/// Тип операции полнотекстового поиска 
	/// </summary>
	public class AccountOperationTypeFTFields : FullTextFieldsContainer<AccountOperationType>
	{
	}
	#endregion

	#region Authentication

	/// <summary>
	/// Права для работы с типами операций
	/// </summary>
	[ClassId("F68E054F-4642-4732-AD65-FB83A8C61EAB")]
	public class AccountOperationTypeRights : CrudRights<AccountOperationType>
	{
		public override string NodeName
		{
			// The rights node is labelled with the localized operation type name from the module
			// resources.
			get { return SR.AccountOperationType; }
		}
	}

	#endregion
	#region RightDef

	/// <summary>
	/// Описание прав доступа к типу операции
	/// </summary>
	public class AccountOperationTypeRightDef : RepositoryFunctionalRightDef<AccountOperationType, short, IRepositoryExtended<AccountOperationType, short>, AccountOperationTypeRights> { }

	#endregion

	#region Map

	/// <summary>
	/// Маппинг сущности Тип операции по авторизации
	/// </summary>
	public class AccountOperationTypeNhibMap : ClassMapping<AccountOperationType>
	{
		public AccountOperationTypeNhibMap()
		{
			MappingConvention.TableName<AccountOperationType>(this, "ACCOPTP");
			// Subtype rows are stored in the separate table ACCOPTP_ST.
			this.TableName(x => x.SubTypes, "ACCOPTP_ST");
			// Uses a read-write second-level cache for the entity.
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}
	#endregion

	#region validator

	/// <summary>
	/// Валидация типа операции
	/// </summary>
	public class AccountOperationTypeValidator : ValidationDefEx<AccountOperationType>
	{
		public AccountOperationTypeValidator()
		{
			Define(x => x.Code).NotNullableAndNotEmpty();
			// Code must be unique across operation types as well as non-empty.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotNullableAndNotEmpty();
			// Both subtype checks run even when the first one fails, so a single validation can
			// report both messages.
			ValidateInstance.By((ao, validationContext) =>
			{
				bool result = true;

				// Blank means null, empty or whitespace only, so a subtype with the description "
				// " fails here.
				if (ao.SubTypes.Any(st => string.IsNullOrWhiteSpace(st.Description)))
				{
					result = false;
					validationContext.AddInvalid(SR.OperationSubTypeEmpty);
				}

				// Duplicates are grouped by trimmed description with default case-sensitive
				// comparison. " Cash" and "Cash " both become "Cash" and fail, while "cash" and
				// "Cash" pass. Null descriptions share one group, so two blank subtypes trip this
				// check too.
				if (ao.SubTypes
					.GroupBy(st => st.Description?.Trim())
					.Any(g => g.Count() > 1))
				{
					result = false;
					validationContext.AddInvalid(SR.OperationSubTypeExists);
				}

				return result;
			});
		}
	}
	#endregion

	#region Configuration
	/// <summary>
	/// Конфигурация типа операции
	/// </summary>
	public class AccountOperationTypeConfiguration : EntityConfiguration<AccountOperationType>
	{
		protected override void Initialize()
		{
			// Attaches ExcludeFromBatchUpdateAttribute to this type's configuration.
			AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
	#endregion
}
