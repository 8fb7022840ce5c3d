/*
 * Ties the net address to CounterParty owners with long ids, mapped to table CTP_NADDR; its
 * validator keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("B37B322A-6AD9-4423-8819-7103548DFA06")]
	public class NetAddressCP : NetAddress<long, CounterParty>
	{
	}

	public class NetAddressCPNhibMap : NetAddressNhibMap<NetAddressCP>
	{
		public NetAddressCPNhibMap(): base("CTP_NADDR")
		{
		}
	}

	public class NetAddressCPValidator : NetAddressValidator<NetAddressCP, long, CounterParty>
	{
		public NetAddressCPValidator()
		{
		}
	}
}
