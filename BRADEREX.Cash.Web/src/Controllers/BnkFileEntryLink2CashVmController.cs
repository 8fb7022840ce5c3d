/*
 * Shows bank file entries linked to cash as a read-only grid and adds an Import action to it. The
 * toolbar action registered in FillActions calls Import, which hands the entry id to the import
 * helper and shows the resulting error message in a partial dialog. Access uses the bank file
 * statement rights.
 */
using System;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Web.Controllers;
using System.Web.Mvc;
using MiroLin.Web.Modularity;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.Web.Models.CardModel;
using System.Linq.Expressions;
using MiroLin.BL.Localization;
using MiroLin.Web.Models;
using MiroLin.BL.SlidingDate;
using MiroLin.Web.ViewModelConfiguration;
using IxnedorBaseController = MiroLin.Web.Controllers.BaseController.IxnedorBaseController;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.Localization;
using MiroLin.BL.EntityUsage;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web;
using BRADEREX.Cash.BL.Helpers;

namespace BRADEREX.Cash.Web.Controllers
{
    public class BnkFileEntryLink2CashVmController : BaseReadOnlyWithExtentionsController<BnkFileEntryLink2CashVm, long, BnkFileEntryLink2CashVmIndexModel, ConfiguredCardModel<BnkFileEntryLink2CashVmConfigurator>, BnkFileStatementRights>
	{
		public BnkFileEntryLink2CashVmController(Lazy<IBaseGridControllerHelper<BnkFileEntryLink2CashVm, long>> gridControllerHelper) : base(gridControllerHelper)
		{
		}

		[DisplayEntityName("ImportBankFileEntry", typeof(SR))]
		[GridAction]
		public ActionResult Import(long id)
		{
            // The helper is resolved from the container on each call. The message is derived from
            // the import result by the same helper, and the dialog is returned in every case,
            // whatever the message holds.
            var importHelper = IocContainer.Get<BnkFileEntry2CashImportHelper>();
            var importResult = importHelper.ImportFileEntry(id);
			var errorMessage = importHelper.GetErrorMessage(importResult);

			return PartialDialogView(null, null, errorMessage);
		}
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            base.FillActions(model);


            // Registers Import as a multi-select toolbar action in the Import subgroup, with the
            // WhenActive availability mode.
            model.AddToolBarAction(() => Import(0), ActionSelectionType.Multiple, true, ControllerNamespace, ControllerName)
                .SetSubGroupName(() => SR.Import)
                .SetAvailabilityMode(AvailabilityMode.WhenActive);
        }
    }
}
