using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>User-defined fields of a company and of a bank branch (read by the account-authorization letters).</summary>
	[ClassId("5D0C8E21-7A43-4B9E-9F1C-2E6B8A4D7C31")]
	public class CompanyUDF : EntityUDF<Company, int> { }

	/// <summary>Their mappings: keyed by the field's definition and the owner (Id.UDFOwnr), as the other entities' fields.</summary>
	public class CompanyUDFNhibMap : EntityUDFNhibMap<CompanyUDF, Company, int> { }

	public class CompanyUDFValidator : EntityUDFValidator<CompanyUDF, Company, int> { }

	[ClassId("5D0C8E21-7A43-4B9E-9F1C-2E6B8A4D7C32")]
	public class BankBranchUDF : EntityUDF<BankBranch, int> { }

	public class BankBranchUDFNhibMap : EntityUDFNhibMap<BankBranchUDF, BankBranch, int> { }

	public class BankBranchUDFValidator : EntityUDFValidator<BankBranchUDF, BankBranch, int> { }
}
