/*
 * Serves edit pages for BankAccountIdentifierCP records keyed by Int64 through BaseEditController,
 * with the same shape as the BB controller except that its rights type argument is
 * CounterPartyRights instead of BankBranchRights.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Bank;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	[ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
	public class BankAccountIdentifierCPController : BaseEditController<BRADEREX.GeneralSetup.BL.BankAccountIdentifierCP, BankAccountIdentifierCP, Int64, BankAccountIdentifierCPIndexModel, DefaultCardModel<BRADEREX.GeneralSetup.BL.BankAccountIdentifierCP, Int64>, CounterPartyRights>
	{
		/// <summary>
		/// Only forwards the Lazy helper to the base; the class body defines no actions of its own.
		/// </summary>
		public BankAccountIdentifierCPController(Lazy<IBaseEditControllerHelper<BRADEREX.GeneralSetup.BL.BankAccountIdentifierCP, BRADEREX.GeneralSetup.BL.BankAccountIdentifierCP, Int64>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
