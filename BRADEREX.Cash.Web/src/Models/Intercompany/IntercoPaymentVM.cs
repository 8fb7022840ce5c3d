/*
 * View model for an intercompany payment that extends the entity itself and copies data through
 * the shared mapper. Initialize fills this instance from an entity, and MapToModel writes it back
 * into Owner.
 */
using BRADEREX.Cash.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;
using System.Collections.Generic;
using MiroLin.BL.Localization;
using SR = BRADEREX.Cash.BL.SR;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;

namespace BRADEREX.Cash.Web.Models.Intercompany;

[DisplayEntityName(nameof(IntercoPayment), typeof(SR))]
public class IntercoPaymentVM : IntercoPayment, IViewModel<IntercoPayment>, IViewModel, IEditableCashFlowsGeneratorVM, IIntercoVM
{
	public IntercoPaymentChartModel ChartModel { get; set; }

	public long ChartId { get; set; }

	public string[] VirtualAccs { get; set; }

	public HashSet<CashFlowModel> CashFlowsModel { get; set; }
	public bool UseVMValidationOnModelBind { get; set; }

	public IEntity Owner { get; set; }
	public void Initialize(IEntity entity)
	{
		// If entity is not an IntercoPayment, the as cast hands the mapper null.
		ViewModelHelper.Mapper.Map(entity as IntercoPayment, this);
	}

	public void MapToModel()
    {
		// Owner is not assigned in this class, so it must be set, and be an IntercoPayment, before
		// this is called.
		ViewModelHelper.Mapper.Map(this, Owner as IntercoPayment);
	}

	/// <summary>
	/// All three flags below start as true for a new view model.
	/// </summary>
	public bool IsDebit { get; set; } = true;

	public bool Default { get; set; } = true;

	public bool WithExtenders { get; set; } = true;
}
