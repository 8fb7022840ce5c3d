/*
 * Declares the party contracts. The base has an int key, validation, a code, description and
 * notes, and a read-only party type. The generic form adds sets of addresses, identifiers and
 * network addresses. Its constraints tie each child type back to the same party type, and network
 * addresses use long keys where the other children use int keys.
 */
using System.Collections.Generic;

using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Defines common properties for party entities
	/// </summary>
	public interface IPartyBase : IEntity<int>, IValidatable
	{
		string Code { get; set; }
		string Description { get; set; }
		string Notes { get; set; }
		PartyType PartyType { get; }
	}

	public interface IPartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress> : IPartyBase, IEntityWithWarnAndXEye
		where TParty : PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
		where TOrganizationIdentifier : OrganizationIdentifier<int, TParty>
		where TOrganizationAddress : OrganizationAddress<int, TParty>
		where TNetAddress : NetAddress<long, TParty>
	{
		ISet<TOrganizationAddress> Addresses { get; set; }
		ISet<TOrganizationIdentifier> Identifiers { get; set; }
		ISet<TNetAddress> NetAddresses { get; set; }
	}
}
