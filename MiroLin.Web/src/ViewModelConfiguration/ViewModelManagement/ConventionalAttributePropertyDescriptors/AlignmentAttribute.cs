using System;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Атрибут, задающий расположение элементов по горизонтали
    /// </summary>
    public sealed class AlignmentAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Статический элемент, задающий расположение лейблов по горизонтали
        /// </summary>
        public const string LabelAlign = "labelAlign";
        /// <summary>
        /// Статический элемент, задающий расположение данных в лейблах по горизонтали
        /// </summary>
        public const string DataAlign = "dataAlign";
        /// <summary>
        /// Поле, задающее расположение лейблов по горизонтали
        /// </summary>
        public HorizontalAlignment LabelAlignment { get; }
        /// <summary>
        /// Поле, задающее расположение данных в лейблах по горизонтали
        /// </summary>
        public HorizontalAlignment DataAlignment { get; }

        /// <summary>
        /// конструктор атрибута, задающего расположение элементов по горизонтали
        /// </summary>
        /// <param name="labelAlignment">расположение лейблов по горизонтали</param>
        /// <param name="dataAlignment">расположение данных в лейблах по горизонтали</param>
        public AlignmentAttribute(HorizontalAlignment labelAlignment, HorizontalAlignment dataAlignment)
        {
            // Both values are kept as given. The descriptor fills in the data alignment when it is
            // missing.
            LabelAlignment = labelAlignment;
            DataAlignment = dataAlignment;
        }
        /// <summary>
        /// Возвращает обработанные метаданные модели
        /// </summary>
        /// <param name="metadata">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        public void Process(System.Web.Mvc.ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // Add throws on duplicate keys, so a property can carry only one AlignmentAttribute
            // when it is processed.
            metadata.AdditionalValues.Add(LabelAlign, LabelAlignment);
            metadata.AdditionalValues.Add(DataAlign, DataAlignment);
        }
    }
}
