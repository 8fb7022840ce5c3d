/*
 * Sets the default read-only list of intercompany payments: best-fit, freezable columns with the
 * from and to participant codes, payment type, amount, currency, date and a count of attached
 * comments. Rows are sorted by date and show cash flows as a detail level.
 */
using MiroLin.Web.Models;
using BRADEREX.Cash.BL.Intercompany;
using SR = BRADEREX.Cash.BL.SR;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Intercompany;

public class IntercoPaymentIndexModel : BaseReadOnlyModel<IntercoPaymentVM, long>
{
	public IntercoPaymentIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

	protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
	{
		// A null argument throws before any setting is applied.
		if (parametersView == null)
        {
			throw new ArgumentNullException(nameof(parametersView));
        }		
		
		parametersView.ColumnsWidthBestFit = true;
        parametersView.AllowFrozenColumns = true;

        parametersView.AddColumn<IntercoPayment, long>(entity => entity.Participants.From.Code);
		parametersView.AddColumn<IntercoPayment, long>(entity => entity.Participants.To.Code);
		parametersView.AddColumn<IntercoPayment, long>(entity => entity.GeneralInfo.Type.Code);
		parametersView.AddColumn<IntercoPayment, long>(entity => entity.Properties.TrnAmount);
		parametersView.AddColumn<IntercoPayment, long>(entity => entity.Properties.TrnCcy.Id);
		parametersView.AddColumn<IntercoPayment, long>(entity => entity.Properties.TrnDate);
		// The Count aggregate over EntityComment Id gives each row its number of comments.
		parametersView.AddColumn<EntityComment, long>(entity => entity.Id, null, AggregateFunction.Count);

		// Descending order by TrnDate puts the latest payments first.
		parametersView.AddSorting<IntercoPayment, long>(entity => entity.Properties.TrnDate, OrderDirection.Desc);
		// Each payment's CashFlows collection is added as a detail, with 0 passed as the second
		// argument.
		parametersView.AddDetail<IntercoPayment, long>(entity => entity.CashFlows, 0);
	}
}
