using System;
using System.ComponentModel.DataAnnotations;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Расширение класса установки отображения <see cref="DataTypePropertyDescriptor"/> 
    /// </summary>
    public static class DataTypePropertyDescriptor
    {
        /// <summary>
        /// Добавить отображение елемента 
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="customDataType">Отображение</param> 
        private static void AddDataTypeAttribute(this PropertyMetadataDescriptor propertyDescriptor, string customDataType)
        {
            // Nothing is removed here, so callers decide whether an earlier data type attribute
            // must go first.
            propertyDescriptor.AddAttribute(new DataTypeAttribute(customDataType));
        }

        /// <summary>
        /// Устанавливает отображение элемента
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="dataType">Имя отображения</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetDataType
            (this PropertyMetadataDescriptor propertyDescriptor, DataType dataType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The attribute is appended without removing an earlier DataTypeAttribute, so calling
            // this twice leaves both on the descriptor.
            propertyDescriptor.AddAttribute(new DataTypeAttribute(dataType));
            return propertyDescriptor;
        }

        /// <summary>
        /// Устанавливает отображение элемнета
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="customDataType">Отображение</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetDataType
            (this PropertyMetadataDescriptor propertyDescriptor, string customDataType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Unlike SetCustomDataType, this keeps any conventional data type attribute already
            // present.
            propertyDescriptor.AddDataTypeAttribute(customDataType);
            return propertyDescriptor;
        }

        /// <summary>
        /// Заменяет конвенциональный тип данных кастомным отображением
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="customDataType">Отображение</param>
        private static void AddCustomDataTypeAttribute(this PropertyMetadataDescriptor propertyDescriptor, string customDataType)
        {
            // The conventional data type is dropped first so that the custom template name is the
            // only data type the descriptor carries.
            propertyDescriptor.RemoveExistingAttribute<IConventionalDataTypeAttribute>();
            propertyDescriptor.AddDataTypeAttribute(customDataType);
        }


        /// <summary>
        /// Установка кастомного отображения
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="customDataType">Кастомное отображение</param>
        /// <param name="specificCustomType">Метаданные кастомных компонентов</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetCustomDataType
            (this PropertyMetadataDescriptor propertyDescriptor, string customDataType,
            CustomType specificCustomType = CustomType.None)
        {
            // This overload has no null guard; a null descriptor fails inside SetCustomType rather
            // than with ArgumentNullException.
            propertyDescriptor.SetCustomType(specificCustomType);
            propertyDescriptor.AddCustomDataTypeAttribute(customDataType);
            return propertyDescriptor;
        }
    }
}
