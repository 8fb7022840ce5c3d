using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Скрытый атрибут Input
    /// </summary>
    public sealed class HiddenCustomInputAttribute : Attribute, IMetadataAware
    {
        /// <summary>
        /// Наименование атрибута
        /// </summary>
        public const string Key = nameof(HiddenCustomInputAttribute);

        /// <summary>
        /// Метода метаданных
        /// </summary>
        /// <param name="metadata">Шаблон <see cref="ModelMetadata"/></param>
        public void OnMetadataCreated(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The key alone is the marker. A second application on the same metadata throws on the
            // duplicate key.
            metadata.AdditionalValues.Add(Key, null);
        }
    }
}
