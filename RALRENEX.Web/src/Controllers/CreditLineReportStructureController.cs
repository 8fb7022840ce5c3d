/*
 * Backs the edit card for credit line report structures by plugging the structure type, its
 * unbound structure index model, a configured card model and the credit line rights type into the
 * generic edit controller. To edit an existing structure, it loads the structure through the base
 * controller and forces its columns and entity-specific parameters to load. It then evicts both
 * the wrapper and the structure it wraps before returning them to the card. Creating a new
 * structure goes straight through the base behaviour.
 */
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.Web.Models;
using ALRIMEX.Web.Main.Controllers;
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace RALRENEX.Web.Controllers
{
    [MiroLin.BL.Localization.DisplayEntityName("CreditLineReportStructure", typeof(RALRENEX.BL.SR))]
    [MiroLin.Web.Controllers.ControllerTaskCategory(typeof(SetupAnalysisCategoryDI),
        MiroLin.BL.EntityUsage.EntityUsage.AllPossible,
        false, null, "DiCreditLinePortlet", (byte)EntityUsage.AllPossible | (byte)EntityUsage.AllPossible
        )]
    public class CreditLineReportStructureController :
            BaseEditController<CreditLineReportStructure, CreditLineReportStructure, long,
            BaseEntityUnboundStructureIndexModel<PaymentScheduleBase, CreditLineReportStructure>,
            MiroLin.Web.Models.CardModel.ConfiguredCardModel<ALRIMEX.Web.Main.Models.FilterGridModel.
            EntityUnboundStructureVmConfiguratorBase<CreditLineReportStructure>>, RALRENEX.BL.Data.Portlets.CreditLineReport.DiCreditLineRights>
    {
        public CreditLineReportStructureController(Lazy<IBaseEditControllerHelper<CreditLineReportStructure, CreditLineReportStructure, long>> filterControllerHelper) :
            base(filterControllerHelper)
        {
        }
        protected override object GetEntityForEdit(long id)
        {
            // The base returns a plain object; the cast expects the extender wrapper, and any
            // other runtime type throws InvalidCastException here.
            var entity = (EntityWithExtenders<CreditLineReportStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(entity.Entity.Columns);
            NHibernateUtil.Initialize(entity.Entity.EntitySpecificParameters);
            var sh = IocContainer.Get<ISessionHelper>();
            // Eviction goes through the session helper from the IoC container, so the card
            // receives the wrapper detached from the session.
            sh.Evict(entity);

            // The wrapped structure is evicted on its own as well, because removing only the
            // wrapper would leave the structure itself attached.
            sh.Evict(entity.Entity);
            return entity;
        }
        /// <summary>
        /// The override only delegates, so new structures get exactly the base controller's
        /// defaults.
        /// </summary>
        protected override object GetEntityForCreate()
        {
            return base.GetEntityForCreate();
        }
    }
}
