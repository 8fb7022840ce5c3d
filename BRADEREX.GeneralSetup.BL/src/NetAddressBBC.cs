/*
 * Ties the net address to BankBranchContact owners with long ids, mapped to table BNKBRCT_CTNADDR;
 * its validator keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("3C1CD4DB-5C9A-46F6-93B4-7F034417E493")]
	public class NetAddressBBC : NetAddress<long, BankBranchContact>
	{
	}

	public class NetAddressBBCNhibMap : NetAddressNhibMap<NetAddressBBC>
	{
		public NetAddressBBCNhibMap(): base("BNKBRCT_CTNADDR")
		{
		}
	}

	public class NetAddressBBCValidator : NetAddressValidator<NetAddressBBC, long, BankBranchContact>
	{
		public NetAddressBBCValidator()
		{
		}
	}
}
