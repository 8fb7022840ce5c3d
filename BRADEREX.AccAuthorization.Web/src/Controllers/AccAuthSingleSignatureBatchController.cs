/*
 * Creates delegations in batches through an AccAuthBatchCreator entity, either from an empty card
 * or from a saved template. The GET BatchCreate builds the card from an entity that the helper
 * prepares for the current user. The POST validates the model and either runs Helper.BatchCreate
 * and returns GenerateBatchResult, or shows the card again with its errors. The template path
 * lists templates, opens a prefilled card for a template id, and posts back into BatchCreate.
 * ConfigSecurity ties the batch actions to the rights for CreateNewTemplate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;


namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [DisplayEntityName("Delegations", typeof(SR))]
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class AccAuthSingleSignatureBatchController
        : BaseAccAuthSignatureBatchCreateController<AccAuthBatchCreator>
    {
        /// <summary>
        /// Both helpers go to the base class as Lazy instances, and the controller adds no state of
        /// its own.
        /// </summary>
        public AccAuthSingleSignatureBatchController(
            Lazy<IBaseEditControllerHelper<AccAuth, AccAuth, long>> controllerHelper,
            Lazy<IAccAuthSignatureBatchCreateHelper<AccAuthBatchCreator>> batchHelper)
            : base(controllerHelper, batchHelper)
        {
        }

        #region Actions

        #region BatchCreate

        [DisplayEntityName("BatchCreate", typeof(SR))]
        public ActionResult GetBatchTemplates()
        {
            // Passes the names of this controller's template-based and plain create actions to the
            // base implementation.
            return GetBatchTemplates("BatchCreateByTemplate", "BatchCreate");
        }

        /// <summary>
        /// Run by CardCreateActionBuilder as the initialize callback; it sets the title and the
        /// details scripts.
        /// </summary>
        private void InitializeBatchCreate()
        {
            ViewData["Title"] = SR.BatchCreate;
            base.InitializeScriptsForDetails();
        }

        private object GetBatchCreateEntity()
        {
            // The new batch entity is prepared for the signed-in user's name.
            return this.Helper.GetEntityForBatchCreate(this.UserName);
        }

        [HttpGet]
        public ActionResult BatchCreate()
        {
            // Here GetCurrentMethod is this BatchCreate overload, which the card builder uses to
            // describe the action.
            var method = MethodBase.GetCurrentMethod();
            return CardCreateActionBuilder(method, InitializeBatchCreate, GetBatchCreateEntity, true,
                typeof(AccAuthBathchViewModelConfigurator), "DefaultCard");
        }

        [HttpPost]
        [Display(Name= "BatchCreate", ResourceType = typeof (SR))]
        public virtual ActionResult BatchCreate(EntityWithExtenders<AccAuthBatchCreator, long> entity)
        {
            // An invalid post goes back to the same "DefaultCard" view and configurator, so the
            // user sees the validation errors on the card they filled in.
            if (ModelState.IsValid)
            {
                AccAuthBatchResult result =
                    Helper.BatchCreate(entity);
                
                return GenerateBatchResult(result);
            }
            return GetValidatedView<AccAuthBatchCreator, AccAuthCardModel>(entity, "DefaultCard", typeof(AccAuthBathchViewModelConfigurator));
        }

        [HttpGet]
        [DisplayEntityName("BatchCreate", typeof(SR))]
        public ActionResult BatchCreateByTemplate(long id)
        {
            ViewData["Title"] = SR.BatchCreate;
            // Unlike BatchCreate, the title and the edit scripts are set before the builder runs,
            // and the initialize callback is null.
            InitializeScriptsForEdit();
            var method = MethodBase.GetCurrentMethod();
            // The template id is passed to GetEntityForBatchCreateByTemplate, which asks the
            // helper for a card prefilled from that template.
            return CardHandledActionBuilder(method, null,
                this.GetEntityForBatchCreateByTemplate, id, true, typeof(AccAuthBathchViewModelConfigurator), "DefaultCard");
        }

        [HttpPost]
        public virtual ActionResult BatchCreateByTemplate(EntityWithExtenders<AccAuthBatchCreator, long> entity)
        {
            // A posted template card follows the same validation and creation path as a plain
            // batch, so an override of the virtual BatchCreate also changes this action.
            return BatchCreate(entity);
        }

        private object GetEntityForBatchCreateByTemplate(long id)
        {
            return Helper.GetEntityForBatchCreateByTemplate(id, UserName);
        }

        #endregion

        #region SaveTemplate

        [HttpPost]
        public override ActionResult SaveTemplate(EntityWithExtenders<BatchCreationTemplate, long> entity)
        {
            // Only forwards to the base implementation; the override marks the action as POST-only
            // here.
            return base.SaveTemplate(entity);
        }

        #endregion
        #endregion

        #region Other

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }

            // The base rules come first, and the five batch actions below are added to them.
            base.ConfigSecurity(configurator);
            var expressions = new List<Expression<Func<AccAuthSingleSignatureBatchController, object>>>
            {
                x => x.BatchCreate(null),
                x => x.BatchCreate(),
                x => x.GetBatchTemplates(),
                x => x.BatchCreateByTemplate(0),
                x => x.BatchCreateByTemplate(null)
            };
            
            // Each listed action is allowed exactly when the user holds the rights for
            // CreateNewTemplate on the AccAuth repository.
            foreach (Expression<Func<AccAuthSingleSignatureBatchController, object>> expression in expressions)
                configurator.For(expression)
                    .TheSameAsRepositoryMethod<IRepository<AccAuth, long>>(x => x.CreateNewTemplate());
        }

        #endregion
    }
}
