using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;


namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Права на функциональность на операции с правилами сопоставлений
	/// </summary>
	[ClassId("13ABC864-0A0C-496E-9E62-1442AA58780E")]
	public class RcnRuleRights : CrudRights<RcnRule>
	{
		/// <summary>
		/// Node name shown in the rights tree for this entity.
		/// </summary>
		public override string NodeName { get { return SR.ReconciliationRule; } }
	}
}
