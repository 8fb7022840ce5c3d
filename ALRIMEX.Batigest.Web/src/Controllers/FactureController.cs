/*
 * A controller for Facture records that adds no members of its own. BL.Facture.Facture serves as
 * both of the first two type arguments of BaseEditController, which supplies every action, while
 * the index, card and rights behaviour come from the other type arguments.
 */
using System.Web.Mvc;
using ALRIMEX.Batigest.BL.Facture;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using ALRIMEX.Batigest.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace ALRIMEX.Batigest.Web.Controllers
{
    public class FactureController : BaseEditController<BL.Facture.Facture, BL.Facture.Facture, long, FactureIndexModel, ConfiguredCardModel<FactureViewModelConfigurator>, FactureRights>
    {
        #region ctor

        public FactureController(System.Lazy<IBaseEditControllerHelper<BL.Facture.Facture, BL.Facture.Facture, long>> controllerHelper) : base(controllerHelper)
        {
            
        }

        #endregion
    }
}
