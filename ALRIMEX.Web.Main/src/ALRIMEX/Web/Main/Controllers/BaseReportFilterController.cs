/*
 * Declares an abstract read-only base controller for report filter entities. It fixes the id type
 * to long, the index model to ReportsFilterIndexModel and the card model to ConfiguredCardModel,
 * and requires read rights from the rights container.
 */
using System;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReportModel;

namespace ALRIMEX.Web.Main.Controllers
{
    public abstract class BaseReportFilterController<TFilter, TCardModel, TFRContainer>
        : BaseReadOnlyWithExtentionsController<TFilter, long, ReportsFilterIndexModel<TFilter>, ConfiguredCardModel<TCardModel>, TFRContainer>
        where TFilter : BaseEntityFilterParameters, new()
        where TFRContainer : FunctionalRightsContainer, IReadRights
    {
        protected BaseReportFilterController(Lazy<IBaseGridControllerHelper<TFilter, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}
