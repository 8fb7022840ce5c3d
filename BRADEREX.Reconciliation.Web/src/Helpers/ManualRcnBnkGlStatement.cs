/*
 * Manual-reconciliation statement entity with the same base fields as ESBnkGlStatement, told apart
 * only by its class id and display-name resource key.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	[DisplayResource(typeof(BL.SR), typeof(SR))]
	[DisplayEntityName("ManRecStatement", typeof(SR))]
	[ClassId(CLASS_ID)]
	public class ManualRcnBnkGlStatement : BnkGLBaseStatement
	{
		public const string CLASS_ID = "B8055C96-6855-497B-8F30-77BD2B361526";
	}
}
