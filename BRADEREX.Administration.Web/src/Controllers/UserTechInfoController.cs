namespace BRADEREX.Administration.Web.Controllers
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using MiroLin;
    using MiroLin.BL;
    using MiroLin.BL.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Models.CardModel;
    using MiroLin.Web.Modularity;
    using ALRIMEX.Web.Main.Controllers.EditController;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using BRADEREX.Administration.Web.Models.User;

    /// <summary>
    /// Контроллер для работы с дополнительной информацией о пользователе в Администраторе
    /// </summary>
    [ControllerTaskCategory(
        typeof(HiddenCategory),
        EntityUsage.AllPossible,
        false,
        null,
        "*",
        100)]
    public class UserTechInfoController
        : BaseEditController<
            UserTechInfo,
            UserTechInfo,
            int,
            BaseReadOnlyModel<UserTechInfo, int>,
            ConfiguredCardModel<UserTechInfoVmConfigurator>,
            AllRights>
    {
        /// <summary>
        /// Инициализирует экземпляр <see cref="UserTechInfoController"/> 
        /// </summary>
        /// <param name="controllerHelper">Хэлпер</param>
        public UserTechInfoController(Lazy<IBaseEditControllerHelper<UserTechInfo, UserTechInfo, int>> controllerHelper) 
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Экшен списка записей: перенаправляет на список пользователей
        /// </summary>
        /// <param name="filterId">
        /// ID фильтра в таблице <see cref="MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters"/>.
        /// Если не задано, то скрипт будет ориентироваться на значение Id из сессионного контекста (если Join == true)
        /// </param>
        /// <param name="viewId">
        /// ID представления в таблице <see cref="MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters"/>
        /// </param>
        /// <param name="showMode">Тип модального окна</param>
        /// <param name="page">Номер запрашиваемой страницы</param>
        /// <param name="pageSize">Количество записей на странице</param>
        /// <param name="filterValue">Значение для фильтрации</param>
        /// <param name="filterPropertyPath">Путь к свойству сущности, по которому производится фильтрация</param>
        /// <param name="filterOperator">Оператор фильтрации</param>
        /// <param name="filterEncoded">Флаг, отвечающий за нужно ли декодировать значения фильтра или нет</param>
        /// <param name="filterModel">Модель фильтров</param>
        /// <param name="filter">Идентификатор фильтра</param>
        /// <returns>Перенаправление на список пользователей</returns>
        public override ActionResult Index(
            string filterId,
            string viewId,
            GridShowMode showMode = GridShowMode.Auto,
            int page = 1,
            int pageSize = -1,
            string filterValue = null,
            string filterPropertyPath = null,
            string filterOperator = null,
            bool filterEncoded = false,
            ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridFilterModel filterModel = null,
            string filter = null)
        {
            // Every call to the list action goes to the user list, and all the filter and paging
            // arguments are ignored.
            return RedirectToAction("index", "User");
        }

        /// <summary>
        /// Создание записи запрещено
        /// </summary>
        /// <param name="entity">Запрашиваемый объект</param>
        /// <returns>Не возвращает значения, всегда выбрасывает <see cref="HttpException"/> с кодом 403</returns>
        public override ActionResult Create(EntityWithExtenders<UserTechInfo, int> entity)
        {
            throw new HttpException(403, string.Empty);
        }


        /// <summary>
        /// Удаление записей запрещено
        /// </summary>
        /// <param name="ids">ID удаляемых записей</param>
        /// <returns>Не возвращает значения, всегда выбрасывает <see cref="HttpException"/> с кодом 403</returns>
        public override ActionResult Delete(int[] ids)
        {
            throw new HttpException(403, string.Empty);
        }

        /// <summary>
        /// Просмотр деталей записи запрещён
        /// </summary>
        /// <param name="id">ID записи</param>
        /// <returns>Не возвращает значения, всегда выбрасывает <see cref="HttpException"/> с кодом 403</returns>
        public override ActionResult Details(int id)
        {
            throw new HttpException(403, string.Empty);
        }
    }
}
