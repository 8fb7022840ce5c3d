using System;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{

    /// <summary>
    /// Атрибут кастомного редактирования
    /// </summary>
    public sealed class CustomBatchUpdateAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Статический элемент, задающий проверку на вызов метода кастомного редактирования
        /// </summary>
        public const string KEY = "CustomBatchUpdate";

        /// <param name="metadata">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The value true marks the property; a second attribute on the same metadata throws on
            // the duplicate key.
            metadata.AdditionalValues.Add(KEY, true);
        }
    }
}
