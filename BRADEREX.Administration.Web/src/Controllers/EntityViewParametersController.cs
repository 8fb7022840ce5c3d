/*
 * Exposes EntityViewParameters through the generic read-only controller in the hidden task
 * category. It adds one step after a JSON import: the imported entities collected in the import
 * context are handed to the repository's PostImport.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.EntityProjectionSettings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models;
using MiroLin.BL.Serialization;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Modularity;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class EntityViewParametersController :
        BaseReadOnlyWithExtentionsController<EntityViewParameters, long, EntityViewParametersIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<EntityViewParameters, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        public EntityViewParametersController(Lazy<IBaseGridControllerHelper<EntityViewParameters, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }


        /// <summary>
        /// When a context is given, its custom cache dictionary of imported EntityViewParameters is
        /// fetched, or an empty one is created. It goes to PostImport with null as the first
        /// argument. The base handler then runs in every case, including a null context.
        /// </summary>
        protected override void OnAfterImportFromJson(ImportContext importContext)
        {
            if (importContext != null)
            {
                var dict = importContext.GetFromCustomCachOrCreate(() => new Dictionary<long, EntityViewParameters>());

                IocContainer.Get<IRepository<EntityViewParameters, long>>().PostImport(null, dict);
            }

            base.OnAfterImportFromJson(importContext);
        }
    }
}
