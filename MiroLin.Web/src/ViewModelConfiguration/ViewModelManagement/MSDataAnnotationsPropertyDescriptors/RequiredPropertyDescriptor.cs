using System;
using System.Runtime.InteropServices;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Проверка обязательности ввода в поле
    /// </summary>
    [Guid("97E4C7CA-99B7-495F-BCEB-9EA9B91E8B4B")]
    public static class RequiredPropertyDescriptor
    {
        /// <summary>
        /// Установка лейбла с обязательностью? 
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="isRequired">Признак обязательности заполнения?</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetLabelRequired(this PropertyMetadataDescriptor propertyDescriptor, bool isRequired = true)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new SetLabelRequiredAttribute(isRequired));
            return propertyDescriptor;
        }


        /// <summary>
        /// Установка обязательности заполнения поля
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="isRequired">Признак обязательности заполнения?</param>
        /// <param name="allowEmptyStrings">Допустимы пустые строки?</param>
        /// <param name="errorMessage">Сообщение об ошибке</param>
        /// <param name="errorMessageResourceName">Наименование ресурса сообщения об ошибке</param>
        /// <param name="errorMessageResourceType">Тип ресурса сообщения об ошибке</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetRequired
            (this PropertyMetadataDescriptor propertyDescriptor, bool isRequired = true, bool allowEmptyStrings = false,
            string errorMessage = null, string errorMessageResourceName = null, Type errorMessageResourceType = null)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // A false flag adds nothing, and it does not remove an existing RequiredAttribute.
            if (!isRequired)
            {
                return propertyDescriptor;
            }
            // Without a message or resource name, a localized "notNullNotEmpty" text is built for the owner type
            // and property name.
            if (errorMessage == null && errorMessageResourceName == null)
            {
                errorMessage =
                    new ValidationMessageLocalizer().GetLocalizedValidationMessage("notNullNotEmpty",
                        propertyDescriptor.OwnerPropertyType, propertyDescriptor.PropertyName, false);
            }
            propertyDescriptor.AddAttribute(new RequiredAttribute()
            {
                AllowEmptyStrings = allowEmptyStrings,
                ErrorMessage = errorMessage,
                ErrorMessageResourceName = errorMessageResourceName,
                ErrorMessageResourceType = errorMessageResourceType
            });
            // Nullable decimals get an extra HTML marker added to their existing attributes for
            // client-side required checks.
            if (propertyDescriptor.PropertyType == typeof(decimal?))
            {
                propertyDescriptor.SetAdditionalHtmlAttributes(new { num_decimal_required = "num-decimal-required" }, AdditionType.AddToExisting, true);
            }

            return propertyDescriptor;
        }
    }
}
