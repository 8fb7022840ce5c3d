using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// A hidden grid controller over the bank transactions linked to a result (the result card's bank transactions).
    /// </summary>
    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class RcnBnkFlow2BnkController
        : BaseReadOnlyWithExtentionsController<RcnBnkFlow2Bnk, long, RcnBnkFlow2BnkIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnBnkFlow2Bnk, long>>, AllRights>
    {
        public RcnBnkFlow2BnkController(Lazy<IBaseGridControllerHelper<RcnBnkFlow2Bnk, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        /// <summary>The link's bank transaction.</summary>
        public override ActionResult Details(long id) =>
            RedirectToAction("Details", ControllerTools.GetEntityControllerName(typeof(BankTransaction)), new { id = IocContainer.Get<IRepository<RcnBnkFlow2Bnk, long>>().Get(id, EagerLoadingMode.None).Ent.Id });
    }

    /// <summary>
    /// A hidden grid controller over the cash flows linked to a result (the result card's cash flows).
    /// </summary>
    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class RcnBnkFlow2FlowController
        : BaseReadOnlyWithExtentionsController<RcnBnkFlow2Flow, long, RcnBnkFlow2FlowIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnBnkFlow2Flow, long>>, AllRights>
    {
        public RcnBnkFlow2FlowController(Lazy<IBaseGridControllerHelper<RcnBnkFlow2Flow, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        /// <summary>The link's cash flow.</summary>
        public override ActionResult Details(long id) =>
            RedirectToAction("Details", ControllerTools.GetEntityControllerName(typeof(CashFlow)), new { id = IocContainer.Get<IRepository<RcnBnkFlow2Flow, long>>().Get(id, EagerLoadingMode.None).Ent.Id });
    }
}
