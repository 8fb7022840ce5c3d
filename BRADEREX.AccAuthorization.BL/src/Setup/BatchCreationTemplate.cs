/*
 * Defines a template for creating orders in bulk from chosen accounts and employees, along with
 * its NHibernate mapping and full-text container. The template owns a set of operation templates
 * and also holds plain sets of accounts and delegating employees, a description, notes and an
 * attached document. Operation templates go through the evented master-detail wrapper, while
 * accounts and delegators are ordinary sets mapped as many-to-many links.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.EntityUsage;
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Шаблон создания распоряжения на основе выбранный счетов и сотрудников (на дату создания день+100 месяцев, согласование - первый из делегаторов)
	/// </summary>
	[DisplayResource(new Type[] { typeof(BRADEREX.AccAuthorization.BL.SR), typeof(BRADEREX.GeneralSetup.BL.SR) })]
	[DisplayEntityName("BatchCreationTemplate", typeof(BRADEREX.AccAuthorization.BL.SR))]
	[ClassId("2ACD5A3B-26FE-4384-9F60-55F3EF13DD23")]
	[EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, order: 10)]
	[LookupEntity(false)]
	public class BatchCreationTemplate : EntityWithWarnAndXEye<long>
	{
		#region Типы операций

		// Raw set and its evented wrapper. Change them only through the Types accessors, which
		// pass both fields by ref with this template as master.
		private ISet<OperationTemplate> _types;
		private EventedSetWrapper<OperationTemplate> _wrappedTypes;

		/// <summary>
		/// Типы операций шаблона
		/// </summary>
		public virtual ISet<OperationTemplate> Types
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<OperationTemplate, int, BatchCreationTemplate>(ref _types, ref _wrappedTypes, this); }
			set { EventedCollectionExtensions.SetContainer<OperationTemplate, BatchCreationTemplate>(ref _types, ref _wrappedTypes, value, this); }
		}

		#endregion

		#region Описание
		/// <summary>
		/// Описание шаблона
		/// </summary>
		public virtual string Description { get; set; }
		#endregion

		#region Заинтересованные лица(учетные записи)

		/// <summary>
		/// Перечень учетных записей, заинтересованных в операции
		/// </summary>
		private ISet<Account2Auth> _accounts;
		public virtual ISet<Account2Auth> Accounts
		{
			get
			{
				// The set is created on first read, and again after the setter was given null, so
				// Accounts never returns null.
				if (_accounts == null) { _accounts = new HashSet<Account2Auth>(); }
				return _accounts;
			}
			// The setter stores the given set as it is, for example a collection loaded by
			// NHibernate, without copying it.
			set { _accounts = value; }
		}
		#endregion

		#region Примечание

		/// <summary>
		/// Примечание
		/// </summary>
		public virtual string Notes { get; set; }
		#endregion
		#region Делегаторы

		private ISet<Employee2Auth> _delegators;

		/// <summary>
		/// Делегаторы
		/// </summary>
		public virtual ISet<Employee2Auth> Delegators
		{
			get
			{
				// Delegators uses the same lazy creation as Accounts, so a null value is replaced
				// by an empty set on the next read.
				if (_delegators == null)
				{
					_delegators = new HashSet<Employee2Auth>();
				}

				return _delegators;
			}
			set
			{
				_delegators = value;
			}
		}

		#endregion
		#region файл

		public virtual Document Document { get; set; }

		#endregion
	}

	#endregion

	#region Nhib Map

	/// <summary>
	/// Маппинг для сущности Шаблон создания распоряжения на основе выбранный счетов и сотрудников (на дату создания день+100 месяцев, согласование - первый из делегаторов)
	/// </summary>
	public class BatchCreationTemplateNhibMap : ClassMapping<BatchCreationTemplate>
	{
		public BatchCreationTemplateNhibMap()
		{
			MappingConvention.TableName<BatchCreationTemplate>(this, "BTCHTL");
			this.Set(x => x.Delegators, colmap =>
			{
				// Inverse(false) makes this side write the link rows, so adding or removing a
				// delegator here is what persists the association.
				colmap.Inverse(false);
			}, map => map.ManyToMany());
			this.Set(x => x.Accounts, colmap =>
			{
				// The account links are likewise written from the template side.
				colmap.Inverse(false);
			}, map => map.ManyToMany());
		}
	}

	#endregion

	#region Полнотекстоый поиск
	public class BatchCreationTemplateFTFields : FullTextFieldsContainer<BatchCreationTemplate>
	{

	}
	#endregion

}
