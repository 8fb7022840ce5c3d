/*
 * Configures how cash flow entities are compared, exported and extended. CashFlowTreeComparer adds
 * cash flow properties to the main, amount and technical sort groups around the properties its
 * base class adds. CashFlowExportImportFields sets per-property export and import rules in its
 * constructor. The UDF and comment classes bind the generic user-field and comment types to
 * CashFlow with long keys. CashFlowCalcFieldData carries a flag and a dictionary of currency rates
 * for calculated fields.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using MiroLin.Tools;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowTreeComparer : RcnStatementTreeComparer<CashFlow, long, RcnBnkFlowResult, RcnBnkFlow2Flow, CashFlowOrigin>
	{
		/// <summary>
		/// Rejects a null group before adding anything. The base call sits between the two blocks,
		/// so Status, Account, FlowCode and BudgetCode are added before the base's properties, and
		/// Reference, ExternalRef and Number are added after them.
		/// </summary>
		protected override void AddPropsToMainGroup(EntityTreeSortGroup<CashFlow> mainGrp)
		{
			if (mainGrp == null)
			{
				throw new ArgumentNullException("mainGrp");
			}

			mainGrp.AddProperty(e => e.Status);
			mainGrp.AddProperty(e => e.Account);
			mainGrp.AddProperty(e => e.FlowCode);
			mainGrp.AddProperty(e => e.BudgetCode);
			base.AddPropsToMainGroup(mainGrp);
			mainGrp.AddProperty(e => e.Reference);
			mainGrp.AddProperty(e => e.ExternalRef);
			mainGrp.AddProperty(e => e.Number);
		}

		/// <summary>
		/// Unlike the main group, this adds the base properties first, then QuotationPlace and
		/// RateDate after them.
		/// </summary>
		protected override void AddPropsToAmtGroup(EntityTreeSortGroup<CashFlow> amtGrp)
		{
			if (amtGrp == null)
			{
				throw new ArgumentNullException("amtGrp");
			}

			base.AddPropsToAmtGroup(amtGrp);
			amtGrp.AddProperty(e => e.QuotationPlace);
			amtGrp.AddProperty(e => e.RateDate);
		}

		/// <summary>
		/// This reverses the amount group's order: the cash flow technical properties, Interco
		/// through Generator, are added before the base's properties.
		/// </summary>
		protected override void AddPropsToTechGroup(EntityTreeSortGroup<CashFlow> techGrp)
		{
			if (techGrp == null)
			{
				throw new ArgumentNullException("techGrp");
			}

			techGrp.AddProperty(x => x.Interco);
			techGrp.AddProperty(x => x.UseIntercoChart);
			techGrp.AddProperty(x => x.Route);
			techGrp.AddProperty(e => e.Fees);
			techGrp.AddProperty(e => e.Results);
			techGrp.AddProperty(e => e.RecState);
			techGrp.AddProperty(e => e.Generator);
			base.AddPropsToTechGroup(techGrp);
		}
	}

	/// <summary>
	/// Define XmlExport/Import fields config
	/// </summary>
	public class CashFlowExportImportFields : ExportImportFieldsConfig<CashFlow>
	{
		/// <summary>
		/// All rules are registered once, at construction. Interco is excluded with the Exp flag,
		/// while Fees is included with that same flag. The required currency is named through its
		/// Id rather than the whole TrnCurrency object.
		/// </summary>
		public CashFlowExportImportFields()
		{
			NotRequired(e => e.Origin);
			NotRequired(e => e.OriginFlags);
			NotRequired(e => e.RecState);
			NotRequired(e => e.UseInBalanceVal);
			NotRequired(e => e.UseInBalanceTrn);
			Exclude(e => e.Interco, ImpExpPropExcuded.Exp);
			NotRequired(e => e.UseIntercoChart);
			Required(e => e.TrnCurrency.Id);
			Include(e => e.Fees, ImpExpPropExcuded.Exp, false);
		}
	}

	/// <summary>
	/// User defined fields
	/// </summary>
	[ClassId("713701D0-A9BC-4943-91E8-B073872B9DA7")]
	public class CashFlowUDF : EntityUDF<CashFlow, long>
	{
	}

	/// <summary>
	/// NHibernate mapping for <see cref="CashFlowUDF"/>
	/// </summary>
	public class CashFlowUDFNhibMap : EntityUDFNhibMap<CashFlowUDF, CashFlow, long>
	{
	}

	public class CashFlowUDFValidator : EntityUDFValidator<CashFlowUDF, CashFlow, long>
	{
	}

	/// <summary>
	/// Cash flow comment
	/// </summary>
	[ClassId("B217EE66-C170-4396-9315-B27DEF8FFBF4")]
	[DisplayEntityNameAttribute("EntityName_EntityComment", typeof(MiroLin.Tech.BL.SR))]
	public class CashFlowComment : EntityCommentBase<CashFlow>
	{
		public CashFlowComment() { }

	}

	/// <summary>
	/// NHibernate mapping for <see cref="CashFlowComment"/>
	/// </summary>
	public class CashFlowCommentNhibMap : EntityCommentBaseNhibMap<CashFlowComment, CashFlow>
	{
		/// <summary>
		/// The base mapping class receives the "CSHFL_" string passed here, and this class adds
		/// nothing else to the mapping.
		/// </summary>
		public CashFlowCommentNhibMap()
			: base("CSHFL_")
		{
		}
	}

	/// <summary>
	/// Validation of entity fields for <see cref="CashFlowComment" />.
	/// </summary>
	public class CashFlowCommentValidator : EntityCommentBaseValidator<CashFlowComment, CashFlow>
	{
	}

	public class CashFlowCommentRightDef : EntityCommentBaseRightDef<CashFlowComment, CashFlow, long, EntityCommentRepository<CashFlowComment, CashFlow, long>>
	{
	}

	public class CashFlowCalcFieldData : ICalcFieldDataWithRates, ICalcFieldData
	{
		/// <summary>
		/// Rates has no setter, so it can only be created here. After construction it is never
		/// null, and callers fill it in place rather than replacing it.
		/// </summary>
		public CashFlowCalcFieldData()
		{
			Rates = new Dictionary<string, CurrencyRate>();
		}

		public int Flag { get; set; }
		public Dictionary<string, CurrencyRate> Rates { get; }
	}
}
