/*
 * Offers read-only grid access to DI transactions. Its Details action does not render a view of
 * its own: it loads the transaction, maps its subcategory to a transaction type, and redirects to
 * the detail task link built for that type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

using MiroLin.Web.ActionFilters;
using MiroLin.Tech.BL.Logging;

using ActionType = MiroLin.Tech.BL.Logging.UserActivity.ActionType;

namespace RALRENEX.Web.Controllers
{
    #region Using

    #endregion

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BaseTransactionDIController : BaseReadOnlyWithExtentionsController<BaseTransactionDI, long,
        BaseTransactionDIIndexModel, ConfiguredCardModel<VMConfigurator<BaseTransactionDI, long>>, BaseTransactionDIRights>
    {
        public BaseTransactionDIController(Lazy<IBaseGridControllerHelper<BaseTransactionDI, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        /// <summary>
        /// Details is logged as a view activity and runs in a read-only context.
        /// </summary>
        [ActionTypeActivityLog(ActionType.View)]
        [DisplayEntityName("Details", typeof(SR))]
        [ReadOnlyContext]
        public override ActionResult Details(long id)
        {
            // Loads the transaction with EagerLoadingMode.None, follows
            // GeneralInfo.Type.SubCategory, maps that subcategory to a type, and builds a task
            // link from the type's full name and this controller's URL prefix; the id is then
            // appended as invariant-culture text, so id 42 gives the link followed by 42.
            string link = ControllerTools.GetDetailTaskLink(
                DITransactionCategoryHelper.GetTrnTypeBySubCategory(
                    IocContainer.Get<IRepository<BaseTransactionDI, long>>()
                                .Get(id, EagerLoadingMode.None)
                                .GeneralInfo.Type
                                .SubCategory).FullName, this.GetUrlPrefix()) + id.ToStringInvariant();
            // The result is a redirect, so the client issues a second request to the type-specific
            // page.
            return this.RedirectTo(link);
        }
    }
}
