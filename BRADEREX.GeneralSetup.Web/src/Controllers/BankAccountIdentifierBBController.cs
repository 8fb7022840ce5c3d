/*
 * Serves edit pages for BankAccountIdentifierBB records keyed by Int64 by closing
 * BaseEditController over that entity, its index model, the default card model and
 * BankBranchRights; apart from the constructor the class adds nothing, so every action comes from
 * the base.
 */
using System;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using BRADEREX.GeneralSetup.Web.Models.Bank;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	[ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
	public class BankAccountIdentifierBBController : BaseEditController<BRADEREX.GeneralSetup.BL.BankAccountIdentifierBB, BankAccountIdentifierBB, Int64, BankAccountIdentifierBBIndexModel, DefaultCardModel<BRADEREX.GeneralSetup.BL.BankAccountIdentifierBB, Int64>, BankBranchRights>
	{
		/// <summary>
		/// The helper stays wrapped in Lazy and is passed straight to the base, so it is built only
		/// once its Value is first read.
		/// </summary>
		public BankAccountIdentifierBBController(Lazy<IBaseEditControllerHelper<BRADEREX.GeneralSetup.BL.BankAccountIdentifierBB, BRADEREX.GeneralSetup.BL.BankAccountIdentifierBB, Int64>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
