/*
 * A read-only list of notifications, shown through NotificationVM with long keys. It overrides two
 * hooks of the base read-only model. GetCalcFieldsConfigFactory picks
 * NotificationCalcFieldsConfig, and FillPredefinedSettingsView builds the default grid. The grid
 * takes its header column from CalcFieldsConfig cast to that same type.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Notifications;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.Notifications
{
    public class NotificationIndexModel : BaseReadOnlyModel<NotificationVM, long>
    {
        public NotificationIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// This has to stay NotificationCalcFieldsConfig, because FillPredefinedSettingsView casts
        /// CalcFieldsConfig to this type to add the header column.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<NotificationCalcFieldsConfig, object>();
        }

        /// <summary>
        /// Определение предопределенного представления сущности.
        /// </summary>
        /// <param name="parametersView">Параметры представления.</param>
        /// <exception cref="ArgumentNullException">Если параметры представления равны null.</exception>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The check runs before any setting is written, so a null input fails with
            // ArgumentNullException instead of a NullReferenceException on the first property set.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Paging is turned off in favour of endless scrolling, and columns may be frozen.
            parametersView.PagingDisabled = true;
            parametersView.ForeverScroll = true;
            parametersView.AllowFrozenColumns = true;

            // Представление
            parametersView.AddColumn<Notification, long>(entity => entity.CreateDateTime);
            parametersView.AddColumn<Notification, long>(entity => entity.Origin);
            parametersView.AddColumn<Notification, long>(entity => entity.Type);
            // NotificationHeader is a calculated column, not an entity property, so it goes
            // through the calculated-field configuration.
            parametersView.AddCalcColumn(CalcFieldsConfig as NotificationCalcFieldsConfig, t => t.NotificationHeader);

            // UserNotifications, the same collection the not-closed filter checks, is attached as
            // a detail. Rows are ordered by creation time, newest first.
            parametersView.AddDetail<Notification, long>(entity => entity.UserNotifications);
            parametersView.AddSorting<Notification, long>(entity => entity.CreateDateTime, OrderDirection.Desc);
        }
    }
}
