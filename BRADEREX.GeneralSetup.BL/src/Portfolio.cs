/*
 * Declares the portfolio setup entity, whose string Id is its code and its natural id. Alongside
 * it are CRUD rights, an NHibernate mapping to PRTFL with a read-write cache, a validator, a
 * user-defined-field entity with its mapping and validator, an entity configuration and an
 * Id-based equality comparer. Name is a read-only alias of Id and is left out of the mapping, so
 * it has no column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using NHibernate;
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
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("Portfolio", typeof(SR))]
	[ClassId("229CB8E5-8815-4DAD-AD58-8D551E3378F5")]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupCategoryStp), order: 51)]
	public class Portfolio : EntityVersioned<string>, IEntityWithNaturalId, ISelectByEntity
	{
		/// <summary>
		/// The Id is labeled Code from the shared technical resources. The override only reads and
		/// writes the inherited backing field.
		/// </summary>
		[Display(Name = "Code", ResourceType = typeof(MiroLin.Tech.BL.SR))]

		public override string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public virtual String Name => Id;

		public virtual String Description { get; set; }
	}

	#region Portfolio rights

	[ClassId("E3FA8FD5-DF49-4EAD-A9C7-D6D1576918E1")]
	public class PortfolioRights : CrudRights<Portfolio>
	{
		public override String NodeName => SR.Portfolio;
	}

	public class PortfolioRightDef : RepositoryFunctionalRightDef<Portfolio, String, IRepositoryExtended<Portfolio, String>, PortfolioRights>
	{
	}
	#endregion

	public class PortfolioNhibMap : ClassMapping<Portfolio>
	{
		public PortfolioNhibMap()
		{
			this.TableName("PRTFL");
			this.NotMapped(x => x.Name);
			Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class PortfolioValidator : EntityWithNaturalIdValidator<Portfolio>
	{
		public PortfolioValidator()
		{
			Define(x => x.Description).NotNullableAndNotEmpty();
		}
	}

	#region Portfolio UDF
	[ClassId("D75B3DA6-C90A-458B-8E34-08895302BDE2")]
	public class PortfolioUDF : EntityUDF<Portfolio, string>
	{
	}

	public class PortfolioUDFNhibMap : EntityUDFNhibMap<PortfolioUDF, Portfolio, string>
	{
	}

	public class PortfolioUDFValidator : EntityUDFValidator<PortfolioUDF, Portfolio, String>
	{
	}
	#endregion

	public class PortfolioConfiguration : EntityConfiguration<Portfolio>
	{
		protected override void Initialize()
		{
			Define<string>(c => c.Id).SetExcludeFromBatchUpdate();
			// note : entity will participate in bulk delete and insert
		}
	}

	public sealed class PortfolioEqualityComparer : EqualityComparer<Portfolio>
	{
		/// <summary>
		/// Two portfolios are equal when they are the same reference, or both are non-null with the
		/// same Id by ordinal string comparison. For example, Ids "A" and "A" are equal, but "A"
		/// and "a" are not.
		/// </summary>
		public override bool Equals(Portfolio x, Portfolio y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (x is null || y is null) return false;
			return x.Id == y.Id;
		}

		public override int GetHashCode(Portfolio obj)
		{
			// A null portfolio or a null Id hashes like an empty string. A null-Id and an empty-Id
			// portfolio therefore share a hash code, while Equals still tells them apart.
			return obj?.Id?.GetHashCode() ?? String.Empty.GetHashCode();
		}
	}
}
