/*
 * Maps ManualRcnBnkGlStatement through the generic BnkGLBaseStatementNhibMap. The class adds no
 * mappings, so all mapping comes from the base.
 */
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Localization;
using ALRIMEX.Web.Main.Models;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	public class ManualRcnBnkGlStatementNhibMap : BnkGLBaseStatementNhibMap<ManualRcnBnkGlStatement>
	{
	}
}
