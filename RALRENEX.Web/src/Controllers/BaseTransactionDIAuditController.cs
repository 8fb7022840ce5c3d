/*
 * Provides audit views of DI transactions through the generic audit controller and removes two
 * audit entries from the actions it offers.
 */
using System;

using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace RALRENEX.Web.Controllers
{
    #region Using

    #endregion

    public class BaseTransactionDIAuditController : AuditController<BaseTransactionDI, long, BaseTransactionDIRights,
        BaseTransactionDIIndexModel, ConfiguredCardModel<VMConfigurator<BaseTransactionDI, long>>>
    {
        public BaseTransactionDIAuditController(Lazy<IBaseGridControllerHelper<BaseTransactionDI, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        /// <summary>
        /// Builds the base action list first, then strips the DeletedAudit and Audit actions from
        /// it, so these two are removed after the base has added its actions.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            // A null model throws ArgumentNullException before the base is touched.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            base.FillActions(model);
            // The lambdas name the actions to remove; the null arguments only satisfy the method
            // signatures.
            model.RemoveAction(() => this.DeletedAudit(null));
            model.RemoveAction(() => this.Audit(null, null));
        }
    }
}
