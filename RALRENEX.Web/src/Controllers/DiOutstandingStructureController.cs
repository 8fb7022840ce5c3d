/*
 * Serves the edit card of the outstanding structure, which is listed under the DI setup analysis
 * task category with the OutstandingPortler suffix. Loading for edit goes through the base, then
 * NHibernateUtil.Initialize forces the Columns and EntitySpecificParameters collections to load.
 * After that the wrapper and the structure it holds are each evicted.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using EntityUsage = MiroLin.BL.EntityUsage.EntityUsage;

namespace RALRENEX.Web.Controllers
{
	[DisplayEntityName("OutstandingStructure", typeof(BL.SR))]
	[ControllerTaskCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, null, "OutstandingPortler", 11)]
	public class DiOutstandingStructureController : BaseEditController<DiOutstandingStructure, DiOutstandingStructure, long, BaseEntityUnboundStructureIndexModel<PaymentScheduleBase, DiOutstandingStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<DiOutstandingStructure>>, DiOutstandingRights>
	{
		/// <exclude />
		public DiOutstandingStructureController(System.Lazy<IBaseEditControllerHelper<DiOutstandingStructure, DiOutstandingStructure, long>> filterControllerHelper) : base(filterControllerHelper)
		{
		}

		/// <summary>
		/// The cast requires the base to return an EntityWithExtenders of DiOutstandingStructure.
		/// The wrapper and the inner entity are passed to Evict separately, and the same wrapper,
		/// still holding the loaded collections, is returned to the card.
		/// </summary>
		protected override object GetEntityForEdit(long id)
		{
			var entity = (EntityWithExtenders<DiOutstandingStructure, long>)base.GetEntityForEdit(id);
			// The card draws the columns and parameters after the eviction below, so they are
			// loaded while the session still holds the structure.
			NHibernateUtil.Initialize(entity.Entity.Columns);
			NHibernateUtil.Initialize(entity.Entity.EntitySpecificParameters);
			var session = IocContainer.Get<ISessionHelper>();
			session.Evict(entity);
			session.Evict(entity.Entity);
			return entity;
		}
	}
}
