/*
 * Edits AutomaticBalancingFilter entities through the base edit controller. Every filter it
 * creates or edits is set to target BalancingTransfer with AutomaticBalancingController.SUFFIX,
 * whatever was posted. After each save, the cached user tasks are cleared.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Web;
using System.Web.Mvc;
using IxnedorBaseController = MiroLin.Web.Controllers.BaseController.IxnedorBaseController;

namespace BRADEREX.Cash.Web.Controllers {
	public class AutomaticBalancingFilterController :
		BaseEditController<BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter, BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter,
		 long, BRADEREX.Cash.Web.Models.AutomaticBalancing.AutomaticBalancingFilterIndexModel,
		ConfiguredCardModel<BRADEREX.Cash.Web.Models.AutomaticBalancing.AutomaticBalancingFilterCardVMComfigurator>,
		BRADEREX.Cash.BL.Setup.AutomaticBalancingRights> {

		public AutomaticBalancingFilterController(
			Lazy<IBaseEditControllerHelper<BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter, BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter, long>> controllerHelper)
			: base(controllerHelper) {
		}

		protected override void CreateEntity(EntityWithExtenders<BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter, long> entity) {
			if(entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			// The path and suffix are set before base.CreateEntity, so the filter is saved already
			// tied to the automatic balancing task.
			entity.Entity.EntityPath = typeof(BRADEREX.Cash.BL.Data.Payment.BalancingTransfer).FullName;
			entity.Entity.EntityPathSuffix = BRADEREX.Cash.Web.Controllers.AutomaticBalancingController.SUFFIX;
			base.CreateEntity(entity);
			// Cleared after the save, so the next task list is built again and can include the new
			// filter.
			ALRIMEX.Web.Main.Models.TaskModel.CacheOfTaskItems.ClearUserTasks();
		}

		/// <summary>
		/// Writes the same two fields as CreateEntity, then saves through base.UpdateEntity and
		/// clears the cached user tasks.
		/// </summary>
		protected override void EditEntityInTransaction(long id, EntityWithExtenders<BRADEREX.Cash.BL.Setup.AutomaticBalancingFilter, long> entityWithExtenders) {
			if(entityWithExtenders == null) {
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}
			entityWithExtenders.Entity.EntityPath = typeof(BRADEREX.Cash.BL.Data.Payment.BalancingTransfer).FullName;
			entityWithExtenders.Entity.EntityPathSuffix = BRADEREX.Cash.Web.Controllers.AutomaticBalancingController.SUFFIX;
			base.UpdateEntity(entityWithExtenders);
			ALRIMEX.Web.Main.Models.TaskModel.CacheOfTaskItems.ClearUserTasks();
		}
	}
}
