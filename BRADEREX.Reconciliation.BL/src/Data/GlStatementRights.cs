/*
 * A rights set for general-ledger statements built on CrudRights, shown under the localized
 * GlStatement node name.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{
	[ClassId("6B53AD48-98CA-4340-9296-42DC1E1FD08B")]
	public class GlStatementRights : CrudRights<GlStatement>
	{
		public override string NodeName { get { return SR.GlStatement; } }
	}
}
