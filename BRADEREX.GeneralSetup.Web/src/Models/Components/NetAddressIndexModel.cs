using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    /// <summary>
    /// Представление индекса сетевых адресов
    /// </summary>
    /// <typeparam name="TComponent">Тип компонента</typeparam>
    /// <typeparam name="TEntity">Тип сущности</typeparam>
    /// <typeparam name="TId">Тип идентификатора</typeparam>
    public class NetAddressIndexModel<TComponent, TEntity, TId> : BaseReadOnlyModel<TComponent, TId>
        where TComponent : NetAddress<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Представление индекса сетевых адресов
        /// </summary>
        /// <param name="entityPathSuffix">ID свойства навигации для загрузки сущности. Если указана ссылка,
        /// то ей она имеет приоритет</param>
        /// <param name="contextDependentFilters">Контекстозависимые фильтры представления</param>
        public NetAddressIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Заполнить представление по умолчанию параметра настройки представления
        /// </summary>
        /// <param name="parametersView">Параметры настройки представления</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object is rejected up front, before any column is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in the order they are added: type code, then address, then comment.
            parametersView.AddColumn<TComponent, TId>(x => x.Type.Code);

            parametersView.AddColumn<TComponent, TId>(x => x.Address);

            parametersView.AddColumn<TComponent, TId>(x => x.Comment);
        }
    }
}
