/*
 * Serves the edit card of the treasury structure, which is listed under the DI setup analysis task
 * category with the DiTreasuryPortler suffix. Loading for edit takes the same steps as for the
 * outstanding structure. The base loads it, the Columns and EntitySpecificParameters collections
 * are forced to load, and then the wrapper and the structure itself are each evicted.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using EntityUsage = MiroLin.BL.EntityUsage.EntityUsage;

namespace RALRENEX.Web.Controllers
{
    [DisplayEntityName("DiTreasuryStructure", typeof(BL.SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, null, "DiTreasuryPortler", 21)]
    public class
        DiTreasuryStructureController : BaseEditController<DiTreasuryStructure, DiTreasuryStructure, long, BaseEntityUnboundStructureIndexModel<PaymentScheduleBase, DiTreasuryStructure>,
            ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<DiTreasuryStructure>>, DiTreasuryRights>
    {
        /// <exclude />
        public DiTreasuryStructureController(
            System.Lazy<IBaseEditControllerHelper<DiTreasuryStructure, DiTreasuryStructure, long>> controllerHelper) :
            base(controllerHelper)
        {
        }

        /// <summary>
        /// The cast requires the base to return an EntityWithExtenders of DiTreasuryStructure. Each
        /// of the two objects is passed to Evict on its own, and the returned wrapper keeps the
        /// collections loaded above.
        /// </summary>
        protected override object GetEntityForEdit(long id)
        {
            var entity = (EntityWithExtenders<DiTreasuryStructure, long>)base.GetEntityForEdit(id);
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
