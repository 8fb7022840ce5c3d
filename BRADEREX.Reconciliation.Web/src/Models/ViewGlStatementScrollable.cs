/*
 * Predefined GlStatement view with code SR.Scrollable and applicability Id 1. It shows the same
 * twelve columns as ViewGlStatementFixed, in the same order, but loads rows by forever scroll
 * instead of page by page. Its columns cover record state, the three captioned account columns,
 * the GlTp code, the two formatted amounts from the calc-fields config, value and Trn dates,
 * document number and both descriptions.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicabilityAttribute(Id = "1")]
	public class ViewGlStatementScrollable : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewGlStatementScrollable(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return SR.Scrollable;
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
			// Paging is turned off and forever scroll on. PageSize 20 is set alongside them, which
			// is larger than the 15 used by the manual reconciliation scrollable view.
			parametersView.PagingDisabled = true;
			parametersView.ForeverScroll = true;
			parametersView.PageSize = 20;
			// Cast to the config type that CalcFieldsConfigType reports; it is used only by the
			// two formatted-amount calc columns.
			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;
			
			// RecState leads the column list, followed by the three account columns captioned from
			// BL.SR. Reordering these calls changes the order in which the columns are registered.
			parametersView.AddColumn<GlStatement, long>(entity => entity.RecState);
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
			parametersView.AddColumn<GlStatement, long>(entity => entity.Description2);
		}
	}
}
