using System;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.EntityProjectionSettings;
using MiroLin.Model;
using MiroLin.Tech.BL.Products;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ControlModels;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models.EntityModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.FluentConfigurationExtensions.Layout;
using ALRIMEX.Web.Main.Common.Models.Card;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Logic.Cards;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.Ext;
using ALRIMEX.Web.Main.Models.ExtendedData;
using MiroLin.Tech.BL.ExtendedDataTypes;
using MiroLin.Tech.BL.ExtraStaticParameters;
using MiroLin.Tech.BL.PartsEnums;
using ALRIMEX.Web.Main.Models.PartsCard;
using MiroLin.BL.Numbering;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController.Logic;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.ModuleGenerationRule | MiroLin.BL.EntityUsage.EntityUsage.LogicGenerationRule | MiroLin.BL.EntityUsage.EntityUsage.PerAppGenerationRule)]
    public class EntityFilterParametersController :
        BaseReadOnlyWithExtentionsController<EntityFilterParameters, long, EntityFilterParametersIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<EntityFilterParameters, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        public EntityFilterParametersController(Lazy<IBaseGridControllerHelper<EntityFilterParameters, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}
