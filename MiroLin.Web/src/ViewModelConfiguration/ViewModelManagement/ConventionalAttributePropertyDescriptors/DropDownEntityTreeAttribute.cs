using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.BL;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Атрибут "выпадающего"
    /// </summary>
    public sealed class DropDownEntityTreeAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Статическое поле, указывающее на то, что нужно заполнить селект полем с. <see cref="MiroLin.BL.PropertyPathInfo"/>
        /// </summary>
        public const string DROP_DOWN_ENTITY_TREE = nameof(DropDownEntityTreeAttribute);

        /// <summary>
        /// The path that the drop-down tree uses to get its entity type.
        /// </summary>
        public PropertyPathInfo EntityTypePropertyPath
        {
            get;
            set;
        }

        /// <param name="entityTypePPI">Пусть свойства сущности</param>
        public DropDownEntityTreeAttribute(PropertyPathInfo entityTypePPI) => EntityTypePropertyPath = entityTypePPI;

        /// <summary>
        /// Возвращает обработанные метаданные модели
        /// </summary>
        /// <param name="metadata">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // The template hint is also the key, so the editor template and the attribute instance
            // found under that key stay paired.
            metadata.TemplateHint = DROP_DOWN_ENTITY_TREE;
            metadata.AdditionalValues.Add(metadata.TemplateHint, this);
        }
    }
}
