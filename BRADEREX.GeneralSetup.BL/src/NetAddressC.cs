/*
 * Ties the net address to Company owners with long ids, mapped to table CMP_NADDR; its validator
 * keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("E0578481-233D-46FA-BCE2-D9FAFAA55484")]
	public class NetAddressC : NetAddress<long, Company>
	{
	}

	public class NetAddressCNhibMap : NetAddressNhibMap<NetAddressC>
	{
		public NetAddressCNhibMap(): base("CMP_NADDR")
		{
		}
	}

	public class NetAddressCValidator : NetAddressValidator<NetAddressC, long, Company>
	{
		public NetAddressCValidator()
		{
		}
	}
}
