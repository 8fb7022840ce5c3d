/*
 * Contract for batch creation of entities with long ids that implement IBatchCreator. It prepares
 * an entity for a user, either blank or from a saved template, and runs the batch. It also lists
 * templates for an action and saves new ones.
 */
using System.Collections.Generic;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
	public interface IAccAuthSignatureBatchCreateHelper<T>: IControllerHelper where T: class, IEntity<long>, IBatchCreator
	{
		/// <summary>
		/// Returns object, so callers receive the prepared entity untyped.
		/// </summary>
		object GetEntityForBatchCreate(string userName);
		
		object GetEntityForBatchCreateByTemplate(long id, string userName);

		AccAuthBatchResult BatchCreate(EntityWithExtenders<T, long> entity);
		
		List<BatchTemplateListModel> GetTemplatesModelList(string actionName);

		void SaveTemplate(EntityWithExtenders<BatchCreationTemplate, long> entity);
	}
}
