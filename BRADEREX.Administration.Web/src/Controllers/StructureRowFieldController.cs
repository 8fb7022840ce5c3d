namespace BRADEREX.Administration.Web.Controllers
{
    using System;
    using MiroLin;
    using MiroLin.BL.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Models.CardModel;
    using MiroLin.Web.Modularity;
    using MiroLin.Web.ViewModelConfiguration;
    using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
    using BRADEREX.Administration.Web.Models.ExportImport;

    /// <summary>
    /// Контроллер для работы с полями структуры строки в Администраторе
    /// </summary>
    [ControllerTaskCategory(
        typeof(HiddenCategory),
        EntityUsage.AllPossible,
        false,
        null,
        "*",
        100)]
    public class StructureRowFieldController
        : BaseReadOnlyWithExtentionsController<
            StructureRowField,
            long,
            StructureRowFieldIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<StructureRowField, long>>,
            AllRights>
    {
        /// <summary>
        /// Инициализирует экземпляр <see cref="StructureRowFieldController"/> 
        /// </summary>
        /// <param name="gridControllerHelper">Хэлпер</param>
        public StructureRowFieldController(
            Lazy<IBaseGridControllerHelper<StructureRowField, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}
