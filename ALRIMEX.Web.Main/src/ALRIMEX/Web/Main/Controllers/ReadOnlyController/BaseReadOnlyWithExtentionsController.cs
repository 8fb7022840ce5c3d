/*
 * Read-only grid controller that hands part of its work to extension controllers resolved from the
 * IoC container. Security configuration and action filling run the base logic first, then repeat
 * it on each extension. GetExtentions skips any extension whose type has a registered subclass, so
 * only the most derived registration in a chain runs. Each kept extension is pointed back at this
 * controller, and the container is queried again on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	[Authorize]
    public class BaseReadOnlyWithExtentionsController<TEntity, TId, TModel, TCardModel, TFRContainer>
        : BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer>,
			IControllerWithExtentions<TEntity, TId, TModel, TCardModel, TFRContainer>

        where TEntity : class, IEntity<TId>, new()
        where TId : System.IEquatable<TId>
        where TModel: BaseReadOnlyModel<TEntity, TId>
        where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
	    where TFRContainer : FunctionalRightsContainer, IReadRights
    {
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            base.ConfigSecurityRepo(configurator);
			DoForAllExtentions(extention => extention.ConfigSecurityRepo(configurator));
        }

		public BaseReadOnlyWithExtentionsController(System.Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper) : base(gridControllerHelper)
		{
		}

		public IEnumerable<BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>> GetExtentions()
        {
            // The list is built first so the subclass check below can scan the whole set for each
            // item.
            var all = IocContainer.GetAll<BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>>().ToList();
            
            foreach (var extController in all)
                if (!all.Any(ext => ext.GetType().IsSubclassOf(extController.GetType())))
                {
                    // Set before yielding, so callers only receive extensions already linked to
                    // this controller.
                    extController.MasterController = this;
                    yield return extController;
                }
        }

        System.Collections.IEnumerable IControllerWithExtentions.GetExtentions()
        {
            return GetExtentions();
        }

        protected void DoForAllExtentions(System.Action<BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>> act)
		{
			GetExtentions().ForEach(act);
		}

        protected void FillExtensionActions(UserActionsModel model)
		{
			DoForAllExtentions(extention =>
			    {
			        // Each extension gets this controller's context before it adds its actions.
			        extention.ControllerContext = ControllerContext;
                    extention.FillActionsPublic(model);
			    } );
		}

	    protected override void FillActions(UserActionsModel model)
	    {
		    base.FillActions(model);
		    // Extension actions are filled after the base ones.
		    FillExtensionActions(model);
	    }
    }
}
