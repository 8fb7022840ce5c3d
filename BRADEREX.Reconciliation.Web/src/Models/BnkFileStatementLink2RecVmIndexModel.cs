/*
 * Configures the read-only index grid for bank-file statement link view models. The constructor
 * forwards its arguments to the base. After rejecting a null argument, FillPredefinedSettingsView
 * adds five columns: the link's state and modification time, then three values taken from its
 * Master record.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using System;
using MiroLin.BL;
using BRADEREX.Reconciliation.Web;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Reconciliation.Web.Models;

public class BnkFileStatementLink2RecVmIndexModel : BaseReadOnlyModel<BnkFileStatementLink2RecVm, long>
{
	public BnkFileStatementLink2RecVmIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters
		) : base(entityPathSuffix, contextDependentFilters)
	{ }

	protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
	{
		if (parametersView == null)
			throw new ArgumentNullException(nameof(parametersView));

		parametersView.AddColumn<BnkFileStatementLink2Rec, long>(entity => entity.State, null);
		parametersView.AddColumn<BnkFileStatementLink2Rec, long>(entity => entity.ModificationDateTime, null);
		// These expressions reach through the Master navigation, so the grid shows the related
		// record's IBAN account, currency and entry count beside the link's own fields.
		parametersView.AddColumn<BnkFileStatementLink2Rec, long>(entity => entity.Master.IBANAccountId, null);
		parametersView.AddColumn<BnkFileStatementLink2Rec, long>(entity => entity.Master.AccountCurrency, null);
		parametersView.AddColumn<BnkFileStatementLink2Rec, long>(entity => entity.Master.NbofEntries, null);
	}
}
