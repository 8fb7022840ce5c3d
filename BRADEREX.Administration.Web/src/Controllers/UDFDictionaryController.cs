/*
 * Administers dictionary entries of user-defined field types through the shared edit controller.
 * Create keeps the "udfTypeCode" query value in the session. GetEntityForCreate takes that value
 * once and, when a UDFType with that code exists, assigns that type to the new entry. All other
 * actions come from the base controller, while the index and edit views load their own grid and
 * card scripts.
 */
using AutoMapper;

using BRADEREX.Administration.Web.Models.UDFDictionary;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
    public class UDFDictionaryController : BaseEditController<UDFDictionary, UDFDictionary, long, UDFDictionaryIndexModel, ConfiguredCardModel<UDFDictionaryViewModelConfigurator>, UDFDictionaryRights>
    {

        public UDFDictionaryController(Lazy<IBaseEditControllerHelper<UDFDictionary, UDFDictionary, long>> controllerHelper)
            : base(controllerHelper)
        {


        }
        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            this.ViewData["GridScripts"] = new List<string> { "udfDictionaryGrid" };
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            JavascriptHelper.AddCardScript(this.ViewData, "udfDictionaryCard");
        }


        #region Support methods

        /// <summary>
        /// Reading and clearing happen under one lock, so each stored code serves at most one
        /// create.
        /// </summary>
        private string GetUdfTypeCode()
        {
            lock (MvcSession.SyncRoot)
            {
                var ret = MvcSession["udfTypeCode"] as string;
                MvcSession["udfTypeCode"] = null;
                return ret;
            }
        }
        /// <summary>
        /// Returns the first UDFType whose Code equals the value, or null when no type has that
        /// code.
        /// </summary>
        private static UDFType GetUdfType(string udfTypeCode)
        {
            var repo = IocContainer.Get<IRepository<UDFType, long>>();
            var udfType = repo.Queryable.FirstOrDefault(item => item.Code == udfTypeCode);
            return udfType;
        }

        #endregion
        #region  MVC-специфичные реализации

        /// <summary>
        /// Without a matching type, the entry keeps whatever type the base creation set.
        /// </summary>
        protected override object GetEntityForCreate()
        {
            var ret = base.GetEntityForCreate();
            var ent = ret as EntityWithExtenders<UDFDictionary, long>;
            if (ent != null && ent.Entity != null)
            {
                var udfType = GetUdfType(GetUdfTypeCode());
                if (udfType != null)
                    ent.Entity.UdfTp = udfType;

            }

            return ret;
        }

        [DisplayEntityName("Create", typeof(SR))]
        public override ActionResult Create()
        {

            // A blank or missing code leaves the session unchanged, so a code stored earlier and
            // not yet taken still applies.
            var udfTypeCode = Request.QueryString["udfTypeCode"];

            if (!string.IsNullOrWhiteSpace(udfTypeCode))
                lock (MvcSession.SyncRoot)
                {
                    MvcSession["udfTypeCode"] = udfTypeCode;
                }

            return base.Create();
        }


        #endregion
    }
}
