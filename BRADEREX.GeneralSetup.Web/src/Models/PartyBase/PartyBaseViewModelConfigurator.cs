/*
 * Configures the card for PartyBase entities with integer IDs: the wrapped entity's code,
 * description and notes go on one General info page, the party type is skipped, and the entity's
 * code serves as the caption.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.PartyBase
{
    /// <summary>
    /// Конфигурация представления PartyBase для получения сущностей PartyBase
    /// </summary>
    public class PartyBaseViewModelConfigurator : ViewModelConfigurator<GeneralSetup.BL.PartyBase, int>
    {
        /// <summary>
        /// Конфигурация представления
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Property definitions are applied only after the base display setup.
            ConfigureProperties();
        }

        /// <summary>
        /// Получить заголовок сущности
        /// </summary>
        /// <param name="entity">Сущность</param>
        /// <returns>Заголовок</returns>
        public override string GetCaptionId(object entity)
        {
            // The wrapped entity's Code is the caption for the given object.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// Конфигурация свойств
        /// </summary>
        private void ConfigureProperties()
        {
            var group = new PageGroup(0, true);
            var page = new Page(() => SR.GeneralInfo);

            var orderIndex = 0;

            Define(e => e.Entity.Code).SetPropertyOrder(orderIndex).SetPageToGroup(group, page);
            Define(e => e.Entity.Description).SetPropertyOrder(++orderIndex).SetPageToGroup(group, page);
            // Order runs 0, 1, 2 for Code, Description and Notes, and only Notes gets the Kendo
            // editor.
            Define(e => e.Entity.Notes).SetPropertyOrder(++orderIndex).SetKendoEditor().SetPageToGroup(group, page);

            // PartyType is marked to skip and is given no order or page.
            Define(e => e.Entity.PartyType).SetToSkip();
        }
    }
}
