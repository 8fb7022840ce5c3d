/*
 * Paged predefined GlStatement view with code SR.Fixed. It lists each statement with its record
 * state, account codes and GL number, formatted amounts, dates, document number and both
 * descriptions. It has the same twelve columns as ViewGlStatementScrollable but sets no paging
 * options of its own.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicabilityAttribute(Id = "4")]
	public class ViewGlStatementFixed : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewGlStatementFixed(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return SR.Fixed;
			}
		}

		protected override Type CalcFieldsConfigType
		{
			get
			{
				return typeof(GlStatementCalcFieldsConfig<GlStatement>);
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}
			// The two AddCalcColumn calls read the formatted amounts from this cast config rather
			// than from the entity's own properties.
			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;
			
			parametersView.AddColumn<GlStatement, long>(entity => entity.RecState);
			// Three account columns get explicit captions from BL.SR. The first is the code of
			// Account.Account.Master; the next two are the code and GlNumber of Account.Master,
			// reached through a different navigation path from the statement's Account.
			parametersView.AddColumn<GlStatement, long>(entity => entity.Account.Account.Master.Code, BL.SR.Acc);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Account.Master.Code, BL.SR.GlAcc);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Account.Master.GlNumber, BL.SR.GlNumber);
			parametersView.AddColumn<GlStatement, long>(entity => entity.GlTp.Code);
			parametersView.AddCalcColumn(c, c1 => c1.CntrvAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(c, c1 => c1.TrnAmountFormatted);
			parametersView.AddColumn<GlStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<GlStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description);
			// Unlike the manual reconciliation views, this view shows Description2 and has no
			// cheque number, result count or comment count.
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description2);
		}
	}
}
