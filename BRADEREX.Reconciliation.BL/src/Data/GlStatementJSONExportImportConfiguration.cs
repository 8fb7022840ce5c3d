/*
 * Uses the default JSON export and import configuration for general-ledger statements, minus the
 * creation time, modification time and modifier audit values.
 */
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL.Extensions;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementJSONExportImportConfiguration : JSONExportImportConfiguration<GlStatement>
	{
		public override void Init()
		{
			// Runs first so that the three exclusions are applied on top of the default setup.
			base.Init();
			Exclude(gl => gl.CreationDateTime);
			Exclude(gl => gl.ModificationDateTime);
			Exclude(gl => gl.ModifiedBy);
		}
	}
}
