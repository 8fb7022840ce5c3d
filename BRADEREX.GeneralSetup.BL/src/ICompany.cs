/*
 * Declares a company party with capital, legal status, contact, country, region, a non-resident
 * flag, sets of file stores and groups, and a read-only name.
 */
using System.Collections.Generic;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public interface ICompany : IPartyBase<Company, OrganizationIdentifierC, OrganizationAddressC, NetAddressC>
	{
		string Capital { get; set; }
		ContactCompany Contact { get; set; }
		Country Country { get; set; }
		bool NonResident { get; set; }
		CountryRegion CountryRegion { get; set; }
		ISet<CmpFileStore> Files { get; set; }
		ISet<CompanyGroup> Groups { get; set; }
		string LegalStatus { get; set; }
		string Name { get; }
	}
}
