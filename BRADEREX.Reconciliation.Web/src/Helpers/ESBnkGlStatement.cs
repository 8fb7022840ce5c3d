/*
 * Entry-search statement entity that inherits every field from BnkGLBaseStatement and adds only
 * its own class id and display-name resources.
 */
using BRADEREX.Reconciliation.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	[DisplayResource(typeof(BL.SR), typeof(SR))]
	[DisplayEntityName("EntrySearchStatement", typeof(SR))]
	[ClassId(CLASS_ID)]
	public class ESBnkGlStatement : BnkGLBaseStatement
	{
		public const string CLASS_ID = "BBBC0313-1C3B-4FFC-9D86-77BD7E66CFF1";
	}
}
