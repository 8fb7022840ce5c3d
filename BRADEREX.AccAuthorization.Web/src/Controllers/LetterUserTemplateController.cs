/*
 * Edit controller for letter user templates that lets posted templates bypass ASP.NET request
 * validation and tells the card view which letters controller to call. Create, Edit and Clone are
 * overridden only to add ValidateInput(false). The create, edit and details initialisers each run
 * the base setup first and then InitializeCard. GetLetterPreview applies a template to one letter
 * through a UserTemplateProcessor taken from the container. GetDetailSection returns the detail
 * view with an empty model.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using BRADEREX.AccAuthorization.Web.Models.Reports;
using MiroLin.BL;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class LetterUserTemplateController :
        BaseEditController
        <
            LetterUserTemplate,
            LetterUserTemplate,
            int,
            LetterUserTemplateIndexModel,
            LetteUserTemplateCardModel,
            LetterTemplateRights
        >
    {
        public LetterUserTemplateController(Lazy<IBaseEditControllerHelper<LetterUserTemplate, LetterUserTemplate, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override bool IsCardGenerated()
        {
            return false;
        }

        /// <summary>
        /// Validation is switched off so that template bodies with markup can be posted. Otherwise
        /// the request would be rejected before reaching the base Create. Edit and Clone below
        /// follow the same pattern.
        /// </summary>
        [ValidateInput(false)]
        public override ActionResult Create(EntityWithExtenders<LetterUserTemplate, int> entity)
        {
            return base.Create(entity);
        }

        public override ActionResult GetValidatedView<TTemplate>(EntityWithExtenders<TTemplate, int> entityWithExtenders)
        {
            var resultView = base.GetValidatedView(entityWithExtenders);
            // Set after the base call so the value is in place for whichever view the base
            // returned. It is false for every validated view.
            ViewData["CardWithoutLayout"] = false;
            return resultView;
        }

        [ValidateInput(false)]
        public override ActionResult Edit(int id, EntityWithExtenders<LetterUserTemplate, int> entityWithExtenders)
        {
            return base.Edit(id, entityWithExtenders);
        }

        [ValidateInput(false)]
        public override ActionResult Clone(int id, EntityWithExtenders<LetterUserTemplate, int> entityWithExtenders)
        {
            return base.Clone(id, entityWithExtenders);
        }

        void InitializeCard()
        {
            // The area is read from the current route's data tokens. Outside an area this entry is
            // null.
            ViewData["LettersControllerAreaName"] = ControllerContext.RouteData.DataTokens["area"];
            // The controller name is a fixed string rather than derived from the route.
            ViewData["LettersControllerName"] = "AccAuthLetters";
        }

        protected override void InitializeCreate()
        {
            base.InitializeCreate();
            // Card data is added after base initialisation in all three modes, so the base cannot
            // overwrite it.
            InitializeCard();
        }

        protected override void InitializeEdit()
        {
            base.InitializeEdit();
            InitializeCard();
        }

        protected override void InitializeDetails()
        {
            base.InitializeDetails();
            InitializeCard();
        }

        [HttpPost]
        [ValidateInput(false)]
        public string GetLetterPreview(LetterPreviewModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            // A missing template or a LetterId of 0 returns an empty preview without touching the
            // processor.
            if (model.LetterUserTemplate == null || model.LetterId == 0) { return string.Empty; }
            string template = string.Empty;

            // The processor is only reachable inside the callback, so the result is copied out
            // into the local template variable.
            IocContainer.UseObjectOfType<UserTemplateProcessor>(processor =>
            {
                template = processor.GetTemplate(model.LetterId, model.LetterUserTemplate);
            });

            return template;
        }

        public ActionResult GetDetailSection()
        {
            // The view is given a new, empty LetterTemplateDetail model.
            return View("LetterTemplateDetail", new LetterTemplateDetail());
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public class LetterPreviewModel
        {
            public long LetterId { get; set; }
            public LetterUserTemplate LetterUserTemplate { get; set; }
        }
    }
}
