/*
 * Adds claim-letter printing, related links and clone handling to the bank transaction pages built
 * on the shared bank transaction base controller. Two POST actions load the selected transactions
 * by Id and stream a PDF letter, one for value date discrepancies and one for commission
 * discrepancies. FillActions puts both into the ClaimLetters submenu as multi-select actions sent
 * by POST. Cloning resets the reconciliation state of the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models;
using MiroLin.Web.Controllers.Tools;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web;
using BRADEREX.Cash.Web.Controllers.ManualRcn;
using MiroLin.Tech.BL.Reporting;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.ClaimLetters;

namespace BRADEREX.Cash.Web.Controllers
{
	[PrincipalEntityController]	
	public class BankTransactionController : BaseBankTransactionController<BankTransaction, BankTransactionVM, BankTransactionIndexModel>
	{
		public BankTransactionController(Lazy<IBaseEditControllerHelper<BankTransaction, BankTransactionVM, long>> controllerHelper) : base(controllerHelper)
		{

		}

        [HttpPost]
        [DisplayEntityName("ValueDateDiscrepancy", typeof(SR))]
        public ActionResult ValueDateDiscrepancyLetters(long[] ids)
        {
            // Loads every transaction whose Id is in ids with a single query and passes the
            // materialized list to the letter helper, which produces the PDF stream. The file is
            // returned with the ValueDateDiscrepancy caption.
            var repository = IocContainer.Get<IRepositoryExtended<BankTransaction, long>>();
            var qryData = repository.Queryable.Where(x => ids.Contains(x.Id)).ToList();
            var stream = new ValueDateDiscrepancyLetterHelper(qryData).GetReportStream(OutputFormat.Pdf);
            var outputFormatDes = OutputFormatTypesHelper.GetDescriptor(OutputFormat.Pdf);
            return FileHelper.GetFileWithHeadersResponse(stream, outputFormatDes, SR.ValueDateDiscrepancy, true);
        }

        [HttpPost]
        [DisplayEntityName("CommissionDiscrepancy", typeof(SR))]
        public ActionResult CommissionDiscrepancyLetters(long[] ids)
        {
            // Follows the same steps as the value date letters, but uses the commission letter
            // helper and caption.
            var repository = IocContainer.Get<IRepositoryExtended<BankTransaction, long>>();
            var qryData = repository.Queryable.Where(x => ids.Contains(x.Id)).ToList();
            var stream = new CommissionDiscrepancyLetterHelper(qryData).GetReportStream(OutputFormat.Pdf);
            var outputFormatDes = OutputFormatTypesHelper.GetDescriptor(OutputFormat.Pdf);
            return FileHelper.GetFileWithHeadersResponse(stream, outputFormatDes, SR.CommissionDiscrepancy, true);
        }

        protected override void FillActions(UserActionsModel model)
		{
            // A null model fails fast, before any base actions are added.
            if (model == null) throw new ArgumentNullException(nameof(model));

            base.FillActions(model);
            // SetUsePostMethod matches the HttpPost attribute on the action. Multiple selection
            // lets the user print letters for several transactions at once.
            model.AddSubmenuAction<BankTransactionController>(controller => controller.ValueDateDiscrepancyLetters(null),
                    ActionSelectionType.Multiple,
                    SR.ClaimLetters,
                    false)
                .SetUsePostMethod();

            model.AddSubmenuAction<BankTransactionController>(controller => controller.CommissionDiscrepancyLetters(null),
                    ActionSelectionType.Multiple,
                    SR.ClaimLetters,
                    false)
                .SetUsePostMethod();
        }

		/// <summary>
		///  коллекция ссылок "связанные задачи"
		/// </summary>
		/// <returns></returns>
		protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
		{
            // Holds four list-page links, in this order: cash flows, reconciliation process
            // parameters, manual reconciliation and accounts.
            var list = new List<LedgerRelatedLink>
			{
				new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(CashFlowController)),
					ControllerTools.GetListTaskLink(typeof(CashFlowController), "/")),
                new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(CashRcnProcessParamsController)),
					ControllerTools.GetListTaskLink(typeof(CashRcnProcessParamsController), "/")),
					new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(ManualRcnController)),
					ControllerTools.GetListTaskLink(typeof(ManualRcnController), "/")),
				new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(Account2CashController)),
					ControllerTools.GetListTaskLink(typeof(Account2CashController), "/")),
			};
            return list;
        }

		protected override object GetEntityForClone(long id)
		{
			// The cast throws InvalidCastException if the base returns anything but an
			// EntityWithExtenders of BankTransactionVM. The copy is marked NotReconciled so it
			// does not carry over the reconciliation state of the source transaction.
			var entity = (EntityWithExtenders<BankTransactionVM, long>)base.GetEntityForClone(id);
			entity.Entity.RecState = MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled;
			return entity;
		}
	}
}
