/*
 * Lists financial line details in a grid by binding the entity, its long key, its index model and
 * its rights type to the generic grid controller. The constructor only hands the lazily resolved
 * grid helper to the base, which therefore does all querying and display. The task category
 * attribute files it under a hidden category.
 */
using RALRENEX.BL;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;

namespace RALRENEX.Web.Controllers
{
    [MiroLin.Web.Controllers.ControllerTaskCategory(typeof(HiddenCategory),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible,
        false, null, "*", 100)]
    public class FinancialLineDetailController : BaseGridController<FinancialLineDetail, long, FinancialLineDetailIndexModel, FinancialLineDetailRights>
    {
        public FinancialLineDetailController(Lazy<IBaseGridControllerHelper<FinancialLineDetail, long>> controllerHelper) : base(controllerHelper)
        {

        }
    }
}
