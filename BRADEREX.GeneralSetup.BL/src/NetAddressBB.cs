/*
 * Ties the net address to BankBranch owners with long ids, mapped to table BNKBR_NADDR; its
 * validator keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("47E89528-D89C-4F14-BDB5-780F0938C5C0")]
	public class NetAddressBB : NetAddress<long, BankBranch>
	{
	}

	public class NetAddressBBNhibMap : NetAddressNhibMap<NetAddressBB>
	{
		public NetAddressBBNhibMap(): base("BNKBR_NADDR")
		{
		}
	}

	public class NetAddressBBValidator : NetAddressValidator<NetAddressBB, long, BankBranch>
	{
		public NetAddressBBValidator()
		{
		}
	}
}
