/*
 * Removes the clone and single-delete actions from the card actions that the base configurator
 * builds, so cards configured by subclasses offer neither.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    public class BaseBsdReportViewModelConfigurator<TEntity, TId> : ViewModelConfigurator<TEntity, TId>
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Инициялизирует действия с карточкой
        /// </summary>
        /// <param name="model">Описание действий для некоторой карточки</param>
        /// <param name="customAvailability">Дополнительная доступность действий</param>
        protected override void InitializeActions(MiroLin.Web.Models.UserCardActionsModel model, int customAvailability = 0)
        {
            // The base setup runs first so that its default actions already exist in
            // UserActionsList before this method removes two of them.
            base.InitializeActions(model, customAvailability);

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Actions are matched by exact Url. Only the first match is removed, so a second entry
            // with the same Url would stay.
            var cloneItem = model.UserActionsList.FirstOrDefault(a => a.Url == "Clone");
            if (cloneItem != null)
            {
                model.UserActionsList.Remove(cloneItem);
            }

            var deleteItem = model.UserActionsList.FirstOrDefault(a => a.Url == "DeleteSingle");
            if (deleteItem != null)
            {
                model.UserActionsList.Remove(deleteItem);
            }
        }
    }
}
