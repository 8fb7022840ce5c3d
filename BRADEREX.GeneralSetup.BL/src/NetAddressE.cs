/*
 * Ties the net address to Employee owners with long ids, mapped to table EMPL_CTNADDR; its
 * validator keeps only the inherited non-empty Address rule.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("NetAddress", typeof(SR))]
	[ClassId("C8BE3697-3AAE-433C-A3B4-F28C45954B4A")]
	public class NetAddressE : NetAddress<long, Employee>
	{
	}

	public class NetAddressENhibMap : NetAddressNhibMap<NetAddressE>
	{
		public NetAddressENhibMap(): base("EMPL_CTNADDR")
		{
		}
	}

	public class NetAddressEValidator : NetAddressValidator<NetAddressE, long, Employee>
	{
		public NetAddressEValidator()
		{
		}
	}
}
