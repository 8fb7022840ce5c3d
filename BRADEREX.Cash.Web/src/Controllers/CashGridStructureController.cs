/*
 * Edit controller for cash grid structure records, shown through the CashGridStructureVM view
 * model. It adds the cashStructCard card script and stamps both new and loaded records with the
 * CashFlow path and the CASH_GRID suffix before they reach the card. Unlike the filter controller,
 * it evicts only the loaded wrapper and not its inner entity, and it leaves the menu and task
 * caches alone on save.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;

namespace BRADEREX.Cash.Web.Controllers {
    /// <summary>
    /// Contoller for configuring cash grid
    /// </summary>
    [DisplayEntityNameAttribute("CashGridStructure", typeof(BRADEREX.Cash.BL.SR))]
    [ControllerTaskCategoryAttribute(typeof(OtherSetupCategory), EntityUsage.None, false, null, "CASH_GRID", 42 )]
    public class CashGridStructureController : BaseEditController<CashGridStructure, CashGridStructureVM, long, CashGridStructureIndexModel, ConfiguredCardModel<CashGridStructureViewModelConfigurator>, CashGridRights> {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="controllerHelper"></param>
        public CashGridStructureController(Lazy<IBaseEditControllerHelper<CashGridStructure, CashGridStructureVM, long>> controllerHelper) : base(controllerHelper) { }

        protected override void InitializeScriptsForEdit() {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "cashStructCard");
        }

        /// <summary>
        /// Applied on create and edit alike, so a record keeps this path and suffix whichever way
        /// the card opens.
        /// </summary>
        private static EntityWithExtenders<CashGridStructureVM, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashGridStructureVM, long> entity) {
            return entity.SetPathAndSuffix(typeof(CashFlow), "CASH_GRID");
        }
        protected override object GetEntityForCreate() {
            return FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridStructureVM, long>)base.GetEntityForCreate());
        }

        /// <summary>
        /// Only the wrapper is evicted, and the defaults are then set on it.
        /// </summary>
        protected override object GetEntityForEdit(long id) {
            var entity = (EntityWithExtenders<CashGridStructureVM, long>)base.GetEntityForEdit(id);
            IocContainer.Get<ISessionHelper>().Evict(entity);
            return FillEntityProjectionSettingsDefaults(entity);
        }
    }


}
