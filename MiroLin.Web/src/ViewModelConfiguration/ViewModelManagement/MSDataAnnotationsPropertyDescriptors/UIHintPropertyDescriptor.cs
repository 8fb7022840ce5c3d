using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Расширение для подсказки UI
    /// </summary>
    public static class UIHintPropertyDescriptor
    {
        /// <summary>
        /// Установка подсказки UI
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="uiHint">"Управляющая" подсказка</param>
        /// <param name="presentationLayer">Слой презентации</param>
        /// <param name="controlParameters">Управляющие параметры</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetUIHint
            (this PropertyMetadataDescriptor propertyDescriptor, string uiHint, string presentationLayer,
            params object[] controlParameters)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new UIHintAttribute(uiHint, presentationLayer, controlParameters));
            return propertyDescriptor;
        }

        /// <summary>
        /// Установка подсказки UI
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="uiHint">"Управляющая" подсказка</param>
        /// <param name="presentationLayer">Слой презентации</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetUIHint
            (this PropertyMetadataDescriptor propertyDescriptor, string uiHint, string presentationLayer)
        {
            // A null params array reaches UIHintAttribute as no control parameters.
            return propertyDescriptor.SetUIHint(uiHint, presentationLayer, null);
        }

        /// <summary>
        /// Установка подсказки UI
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="uiHint">"Управляющая" подсказка</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetUIHint
            (this PropertyMetadataDescriptor propertyDescriptor, string uiHint)
        {
            // Passing null as presentation layer means the hint applies to any layer.
            return propertyDescriptor.SetUIHint(uiHint, null, null);
        }
    }
}
