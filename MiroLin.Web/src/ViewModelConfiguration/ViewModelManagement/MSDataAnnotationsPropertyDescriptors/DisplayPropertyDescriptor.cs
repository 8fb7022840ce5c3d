using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Отображение свойств
    /// </summary>
    public static class DisplayPropertyDescriptor
    {
        /// <summary>
        /// Установка отображения 
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="autoGenerateField">Нужно ли автоматически генерировать поля</param>
        /// <param name="autoGenerateFilter">Нужно ли автоматически генерировать фильтр</param>
        /// <param name="description">Описание</param>
        /// <param name="groupName">Группа</param>
        /// <param name="name">Имя</param>
        /// <param name="order">Порядок</param>
        /// <param name="prompt">Запрос</param>
        /// <param name="resourceType">Тип ресурса</param>
        /// <param name="shortName">Цельное имя </param>
        public static PropertyMetadataDescriptor SetDisplay
            (this PropertyMetadataDescriptor propertyDescriptor, bool autoGenerateField = false,
            bool autoGenerateFilter = false, string description = null, string groupName = null, string name = null,
            int order = 10000, string prompt = null, Type resourceType = null, string shortName = null)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new DisplayAttribute()
            {
                AutoGenerateField = autoGenerateField,
                AutoGenerateFilter = autoGenerateFilter,
                Description = description,
                GroupName = groupName,
                Name = name,
                Order = order,
                Prompt = prompt,
                ResourceType = resourceType,
                ShortName = shortName
            });
            return propertyDescriptor;
        }
    }
}
