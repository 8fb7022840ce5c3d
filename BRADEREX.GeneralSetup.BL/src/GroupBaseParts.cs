/*
 * Defines group mapping and validation shared by every group type, then repository interfaces,
 * rights classes, repositories and rights definitions for several entities. GroupBaseNhibMap puts
 * a group in its own table and its member set in a link table. GroupBaseValidator makes the group
 * Code mandatory and unique. Each rights class pairs an entity with a class id and a localized
 * node name. Each rights definition then ties an entity, its key type, a repository and a rights
 * class together, and these must agree.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.Tools;
namespace BRADEREX.GeneralSetup.BL
{
	// Shared group mapping/validation and the group and rights types the module's callers name.
	public class GroupBaseNhibMap<TGroup, TEntity, TId> : ClassMapping<TGroup>
		where TGroup : GroupBase<TEntity, TId> where TEntity : EntityVersioned<TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// The link table name is the group table name plus the suffix, for example "GRP" and
		/// "_ENT" give "GRP_ENT".
		/// </summary>
		public GroupBaseNhibMap(string tableName, string linkSuffix)
		{
			this.TableName(tableName);
			this.TableName(x => x.Entities, tableName + linkSuffix);
			// The empty customizer keeps the set non-inverse, so the group side writes the link
			// rows; Bank.Groups is mapped Inverse(true) to match.
			Set(x => x.Entities, c => { }, r => r.ManyToMany());
		}
	}

	public class GroupBaseValidator<TGroup, TEntity, TId> : ValidationDefEx<TGroup>
		where TGroup : GroupBase<TEntity, TId> where TEntity : EntityVersioned<TId> where TId : IEquatable<TId>
	{
		public GroupBaseValidator()
		{
			// A null or empty Code fails validation.
			Define(x => x.Code).NotNullableAndNotEmpty();
			// The unique index definition keeps two groups of the same type from sharing a Code.
			DefineUniqueIndex(x => x.Code);
		}
	}

	/// <summary>
	/// The key type matches the member's Id type (long for Account, int for Bank and Company), as
	/// GroupBase requires.
	/// </summary>
	public interface IAccountGroupRepository : IGroupBaseRepository<AccountGroup, Account, long> { }
	public interface IBankGroupRepository : IGroupBaseRepository<BankGroup, Bank, int> { }
	public interface ICompanyGroupRepository : IGroupBaseRepository<CompanyGroup, Company, int> { }
	/// <summary>
	/// This is a plain extended repository, not a group repository.
	/// </summary>
	public interface IIndexRateRepository : IRepositoryExtended<IndexRate, int> { }

	/// <summary>
	/// Each class id and node name identifies the rights node for its entity.
	/// </summary>
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A401")]
	public class CurrencyRights : CrudRights<Currency> { public override string NodeName => SR.Currency; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A402")]
	public class EmployeeRights : CrudRights<Employee> { public override string NodeName => SR.Employee; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A403")]
	public class CompanyRights : CrudRights<Company> { public override string NodeName => SR.Company; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A404")]
	public class CounterPartyRights : CrudRights<CounterParty> { public override string NodeName => SR.CounterParty; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A405")]
	public class IndexRateRights : CrudRights<IndexRate> { public override string NodeName => SR.IndexRate; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A406")]
	public class IdentifierTypeRights : CrudRights<IdentifierType> { public override string NodeName => SR.IdentifierType; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A407")]
	public class CountryRights : CrudRights<Country> { public override string NodeName => SR.Country; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A408")]
	public class CountryRegionRights : CrudRights<CountryRegion> { public override string NodeName => SR.CountryRegion; }
	/// <summary>
	/// The branch node uses the SR.Branch caption.
	/// </summary>
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A409")]
	public class BankBranchRights : CrudRights<BankBranch> { public override string NodeName => SR.Branch; }

	// Their repositories, named by their rights definitions as the other entities' are: their calls get the functional rights check
	// (and open their four-eyes tickets).
	public class EmployeeRepository : RepositoryExtended<Employee, int> { }
	/// <summary>
	/// Each repository's key type must match its entity's Id type: short for IdentifierType and
	/// CountryRegion, string for Country, int for the rest.
	/// </summary>
	public class CompanyRepository : RepositoryExtended<Company, int> { }
	public class CounterPartyRepository : RepositoryExtended<CounterParty, int> { }
	public class IdentifierTypeRepository : RepositoryExtended<IdentifierType, short> { }
	public class CountryRepository : RepositoryExtended<Country, string> { }
	public class CountryRegionRepository : RepositoryExtended<CountryRegion, short> { }
	public class BankBranchRepository : RepositoryExtended<BankBranch, int> { }
	/// <summary>
	/// Each definition repeats the key type of its repository and names the rights class that
	/// guards it.
	/// </summary>
	public class EmployeeRightDef : RepositoryFunctionalRightDef<Employee, int, EmployeeRepository, EmployeeRights> { }
	public class CompanyRightDef : RepositoryFunctionalRightDef<Company, int, CompanyRepository, CompanyRights> { }
	public class CounterPartyRightDef : RepositoryFunctionalRightDef<CounterParty, int, CounterPartyRepository, CounterPartyRights> { }
	public class IdentifierTypeRightDef : RepositoryFunctionalRightDef<IdentifierType, short, IdentifierTypeRepository, IdentifierTypeRights> { }
	public class CountryRightDef : RepositoryFunctionalRightDef<Country, string, CountryRepository, CountryRights> { }
	public class CountryRegionRightDef : RepositoryFunctionalRightDef<CountryRegion, short, CountryRegionRepository, CountryRegionRights> { }
	public class BankBranchRightDef : RepositoryFunctionalRightDef<BankBranch, int, BankBranchRepository, BankBranchRights> { }
	/// <summary>
	/// This one names the IIndexRateRepository interface rather than a concrete repository class.
	/// </summary>
	public class IndexRateRightDef : RepositoryFunctionalRightDef<IndexRate, int, IndexRateRepository, IndexRateRights> { } // its basis changed rescales its rates
}
