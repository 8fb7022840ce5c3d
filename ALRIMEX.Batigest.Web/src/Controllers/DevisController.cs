/*
 * A controller for Devis records that adds no members of its own. All of its actions come from
 * BaseEditController, configured by the type arguments below and by the lazily created helper
 * passed to the constructor.
 */
using System.Web.Mvc;

using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Batigest.Web.Models;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace ALRIMEX.Batigest.Web.Controllers
{
    public class DevisController : BaseEditController< Devis, BL.Devis.Devis, long,
        DevisIndexModel, ConfiguredCardModel<DevisViewModelConfigurator>, DevisRights>
    {
        #region ctor
        public DevisController(System.Lazy<IBaseEditControllerHelper<Devis, BL.Devis.Devis, long>> controllerHelper) : base(controllerHelper)
        {
        }
        #endregion
    }
}
