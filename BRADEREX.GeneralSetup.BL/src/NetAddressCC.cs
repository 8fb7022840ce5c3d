/*
 * Ties a second net address entity to Company owners with long ids, mapped to table CMP_CTNADDR
 * apart from NetAddressC's CMP_NADDR; its validator adds no rules.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("D8D68CED-9333-4ECF-825C-BE59D92FFD3A")]
	public class NetAddressCC : NetAddress<long, Company>
	{
	}

	public class NetAddressCCNhibMap : NetAddressNhibMap<NetAddressCC>
	{
		public NetAddressCCNhibMap(): base("CMP_CTNADDR")
		{
		}
	}

	public class NetAddressCCValidator : NetAddressValidator<NetAddressCC, long, Company>
	{
		public NetAddressCCValidator()
		{
		}
	}
}
