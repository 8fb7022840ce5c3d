/*
 * Exposes import errors for bank file entries linked to cash as a read-only grid and card, with no
 * members of its own beyond the constructor. The attribute registers it under the hidden task
 * category for all entity usages, and access is governed by the bank file statement rights.
 */
using System;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Cash.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
    public class BnkFileEntryLink2CashImportErrorController :
        BaseReadOnlyWithExtentionsController
        <BnkFileEntryLink2CashImportError, long, BnkFileEntryLink2CashImportErrorIndexModel,
			ConfiguredCardModel<ViewModelConfigurator<BnkFileEntryLink2CashImportError, long>>, BnkFileStatementRights>
    {
        public BnkFileEntryLink2CashImportErrorController(Lazy<IBaseGridControllerHelper<BnkFileEntryLink2CashImportError, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
