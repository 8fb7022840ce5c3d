using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Provides action methods for the CounterPartyAccount entity.
	/// </summary>
	public class CounterPartyAccountController : RealAccountController<
		CounterPartyAccount,
		CounterPartyAccount,
		CounterPartyAccountIndexModel,
		CommonAccountCardModel<CounterPartyAccountViewModelConfigurator>,
		AccFileStore,
		CounterPartyAccountRights,
		BankAccountIdentifierCP>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CounterPartyAccountController"/> class.
		/// </summary>
		public CounterPartyAccountController(Lazy<IEntityWithAttachmentsControllerHelper<CounterPartyAccount, CounterPartyAccount, long, AccFileStore>> controllerHelper)
			: base(controllerHelper)
		{
		}

		/// <summary>
		/// Initializes the scripts for UI in "Edit" action.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			// Adds the counterpartyAccount card script only on the Edit screen, after the base
			// scripts have been registered.
			JavascriptHelper.AddCardScript(this.ViewData, "counterpartyAccount");
		}
	}
}
