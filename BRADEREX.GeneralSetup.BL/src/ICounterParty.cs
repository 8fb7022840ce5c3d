/*
 * Declares a counterparty party that can be activated and is tied to a country.
 */
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public interface ICounterParty : IPartyBase<CounterParty, OrganizationIdentifierCP, OrganizationAddressCP, NetAddressCP>, IEntityActivable, IEntityActivableModel
	{
		Country Country { get; set; }
	}
}
