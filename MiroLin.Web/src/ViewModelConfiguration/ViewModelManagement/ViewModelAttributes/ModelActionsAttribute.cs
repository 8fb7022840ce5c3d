using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.Models;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes
{
    /// <summary>
    /// Атрибут модели <see cref="Web.Models.UserCardActionsModel"/>. Игнорируется в формировании представления <see cref="ModelGenerationManagement.ViewModelVisualizationManager"/>.
    /// </summary>
    public sealed class ModelActionsAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Наименование атрибута
        /// </summary>
        public const string Actions = "ModelActions";
        /// <summary>
        /// Список действий
        /// </summary>
        internal Func<UserCardActionsModel> ActionsList { get; set; }
        /// <summary>
        /// Атрибут модели <see cref="Web.Models.UserCardActionsModel"/>
        /// </summary>
        /// <param name="getActionsModel"></param>
        public ModelActionsAttribute(Func<UserCardActionsModel> getActionsModel)
        {
            // The factory is stored, not invoked; the actions model is built only when Process
            // runs, once per metadata object that lacks the key.
            ActionsList = getActionsModel;
        }

        /// <summary>
        /// Создает <see cref="ModelMetadata"/>
        /// </summary>
        /// <param name="metadata">Шаблон <see cref="ModelMetadata"/></param>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // Only the first call per metadata object wins; a second attribute or repeated
            // processing keeps the existing actions model instead of throwing on a duplicate key.
            if (!metadata.AdditionalValues.ContainsKey(Actions)) {
                metadata.AdditionalValues.Add(Actions, ActionsList());
            }
        }
    }
}
