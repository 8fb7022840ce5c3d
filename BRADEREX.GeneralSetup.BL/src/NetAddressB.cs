/*
 * Ties the net address to Bank owners with long ids, mapped to table BNK_NADDR; its validator
 * keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("17F2DBEF-78DA-43A3-B60F-FF965A0DB72D")]
	public class NetAddressB : NetAddress<long, Bank>
	{
	}

	public class NetAddressBNhibMap : NetAddressNhibMap<NetAddressB>
	{
		public NetAddressBNhibMap(): base("BNK_NADDR")
		{
		}
	}

	public class NetAddressBValidator : NetAddressValidator<NetAddressB, long, Bank>
	{
		public NetAddressBValidator()
		{
		}
	}
}
