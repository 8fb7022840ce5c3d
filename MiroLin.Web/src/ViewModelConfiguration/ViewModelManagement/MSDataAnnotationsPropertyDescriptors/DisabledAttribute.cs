using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Аттрибут для сброса значения
    /// </summary>
    public sealed class DisabledAttribute : ConditionalAttribute
    {
        /// <summary>
        /// Статический элемент, отвечающий за делает ли метод, отвечающий за запись действий, с какими-ли либо данными
        /// </summary>
        public const string IS_DISABLED = "Disabled";
        /// <summary>
        /// Статический элемент, отвечающий за проверяется ли метод, отвечающий за запись действий
        /// </summary>
        public const string IS_DISABLED_VALIDATED = "DoValidation";
        /// <summary>
        /// Статический элемент, отвечающий за установление варианта операции
        /// </summary>
        public const string IS_SET_BY_VALIDATOR = "IsSetByValidator";
        /// <summary>
        /// Элемент, отвечающий за включение проверки в коллекции, в случае ошибок с формой
        /// </summary>
        private readonly bool _isValidated;
        /// <summary>
        /// Элемент, отвечающий за установление варианта операции
        /// </summary>
        private readonly bool _setByValidator;
        /// <summary>
        /// Поле, отвечающее за подавление изменений в полях, в случае ошибок в форме
        /// </summary>
        protected override string AttributeName => IS_DISABLED;
        /// <summary>
        /// Конструктор атрибута подавления изменений в полях, в случае ошибок в форме
        /// </summary>
        /// <param name="isDisabled">делает ли метод, отвечающий за запись действий, с какими-ли либо данными</param>
        /// <param name="isValidated">проверяется ли метод, отвечающий за запись действий</param>
        public DisabledAttribute(bool isDisabled, bool isValidated = false) : base(isDisabled) => _isValidated = isValidated;
        /// <summary>
        /// Конструктор атрибута подавления изменений в полях, в случае ошибок в форме
        /// </summary>
        /// <param name="conditionFunc">HTML метод</param>
        /// <param name="isSetByValidator">Параметр, строго указывающий на намерение длительного доступа к HTML методу</param>
        public DisabledAttribute(Func<HtmlHelper, object, bool> conditionFunc, bool isSetByValidator = false) :
            base(conditionFunc) =>
            _setByValidator = isSetByValidator;

        /// <summary>
        /// Возвращает обработанные метаданные модели.
        /// </summary>
        /// <param name="metadata">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        public override void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The base class records the Disabled value first; the extra keys below depend on
            // AttributeValue, which the base sets.
            base.Process(metadata);
            // The validation key is written only for a fixed disabled value that asked for
            // validation. Only its presence matters, because its value is null.
            if (AttributeValue && _isValidated)
            {
                metadata.AdditionalValues.Add(IS_DISABLED_VALIDATED, null);
            }
            // This key is always written, so a second DisabledAttribute on the same metadata
            // throws on the duplicate key. SetDisabled removes the old one first for this reason.
            metadata.AdditionalValues.Add(IS_SET_BY_VALIDATOR, _setByValidator);
        }


        /// <summary>
        /// Возвращает true если в аргументах метода, отвечающего за свойства таблицы переданы данные 
        /// </summary>
        /// <param name="helper">HTML метод</param>
        /// <param name="property">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        /// <returns>Факт указания данных</returns>
        public static bool IsDisabled(HtmlHelper helper, ModelMetadata property) => IsSet(helper, property, IS_DISABLED);

        /// <summary>
        /// Проверяет указан ли в шаблоне параметр <see cref="IS_SET_BY_VALIDATOR"/>
        /// </summary>
        /// <param name="property">Шаблон <see cref="System.Web.Mvc.ModelMetadata"/></param>
        /// <returns>Факт указания параметра</returns>
        public static bool IsSetByValidator(ModelMetadata property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            // A missing key counts as false, and the stored value must be a bool or the cast
            // throws.
            return property.AdditionalValues.TryGetValue(IS_SET_BY_VALIDATOR, out var obj) && (bool) obj;
        }
    }
}
