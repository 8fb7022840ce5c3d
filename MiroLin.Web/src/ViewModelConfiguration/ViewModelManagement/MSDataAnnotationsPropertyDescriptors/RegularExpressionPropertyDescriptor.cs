using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Статический класс расширения <see cref="RegularExpressionPropertyDescriptor"/>
    /// </summary>
    public static class RegularExpressionPropertyDescriptor
    {
        /// <summary>
        /// Accepts any value with at least one character other than &lt; or &gt;.
        /// RegularExpressionAttribute matches the whole value, so "a&lt;b" fails and "abc" passes.
        /// </summary>
        private const string DEFAULT_PATTERN = @"[^<>]+";
        /// <summary>
        /// Устанавливает валидность для свойств модели
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="isStringType">Базовый тип</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetDefaultRegularExpressionValadation
            (this PropertyMetadataDescriptor propertyDescriptor, bool isStringType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Non-string properties are returned unchanged, because the pattern only makes sense
            // for text.
            if (isStringType)
                propertyDescriptor.AddAttribute(
                    new RegularExpressionAttribute(DEFAULT_PATTERN)
                    {ErrorMessage = "<> symbols are forbidden"});
            return propertyDescriptor;
        }

        /// <summary>
        /// Устанавливает валидность для полей
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="pattern">Валидирующий шаблон</param>
        /// <param name="message">Валидирующее сообщение</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetRegularExpressionValadation
            (this PropertyMetadataDescriptor propertyDescriptor, string pattern, string message)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // The existing pattern is removed first, so a property keeps one pattern. Adding a
            // second RegularExpressionAttribute would leave two competing rules on it.
            propertyDescriptor.RemoveExistingAttribute<RegularExpressionAttribute>().AddAttribute(new RegularExpressionAttribute(pattern) { ErrorMessage = message });
            return propertyDescriptor;
        }


        /// <summary>
        /// Удаляет шаблон для валидации
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor RemoveRegularExpressionValidation
            (this PropertyMetadataDescriptor propertyDescriptor)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Works on a descriptor without a pattern too, so the call can be repeated.
            propertyDescriptor.RemoveExistingAttribute<RegularExpressionAttribute>();
            return propertyDescriptor;
        }
    }
}
