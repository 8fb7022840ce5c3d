/*
 * Extends the general account deactivation view model for Account2Rec. MapToModel is overridden
 * with an empty body, so this level copies nothing to the model.
 */
namespace BRADEREX.Reconciliation.Web.Models.Setup.Account2RecModels
{
	using BRADEREX.Reconciliation.BL.Setup;
	using MiroLin.Web.ViewModels;

	/// <summary>
	/// Account2Rec deactivation view-model.
	/// </summary>
	public class Account2RecDeactivationViewModel : DeactivationExtenderViewModel
		<GeneralSetup.Web.Models.Account.Deactivation.AccountDeactivationViewModel, Account2Rec, long,
		Account2RecDeactivationModel>
	{
		public override void MapToModel() { }
	}
}
