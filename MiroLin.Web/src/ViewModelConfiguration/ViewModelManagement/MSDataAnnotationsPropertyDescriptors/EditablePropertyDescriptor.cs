using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors
{
    /// <summary>
    /// Установка редактируемых значений
    /// </summary>
    public static class EditablePropertyDescriptor
    {
        /// <summary>
        /// Устанавливает значение запрета на редактирование
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="isDisabled">Запрет на редактирование</param>
        /// <param name="isValidated">Валидация</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetDisabled(this PropertyMetadataDescriptor propertyDescriptor,
            bool isDisabled = true, bool isValidated = false)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // Checked before the branch, because the old disabled and editable pair must be
            // removed before a new one is added.
            var isDisaledAlready = propertyDescriptor.GetAttributesOfType<DisabledAttribute>().Any();
            if (isDisabled)
            {
                if (isDisaledAlready)
                {
                    propertyDescriptor.RemoveExistingAttribute<DisabledAttribute>();
                    propertyDescriptor.RemoveExistingAttribute<EditableAttribute>();
                }
                // Disabled and EditableAttribute(false) are always added together, and the else
                // branch removes them together, to keep the two in step.
                propertyDescriptor.AddAttribute(new DisabledAttribute(isDisabled, isValidated));
                propertyDescriptor.AddAttribute(new EditableAttribute(false));
            }
            else
            {
                propertyDescriptor.RemoveExistingAttribute<DisabledAttribute>();
                propertyDescriptor.RemoveExistingAttribute<EditableAttribute>();
            }

            return propertyDescriptor;
        }

        /// <summary>
        /// Устанавливает условие на запрет редактирования
        /// </summary>
        /// <param name="propDesc">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="conditionFunc">Делегат, который кладется в DisabledAttribute</param>
        /// <param name="conditionalFunctionUsage">  Режим использования condition функций. Для кажой условной функции, если не стоит Always, должен быть свой режим  </param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetDisabled(this PropertyMetadataDescriptor propDesc,
            Func<HtmlHelper, object, bool> conditionFunc,
            ConditionalFunctionUsage conditionalFunctionUsage = ConditionalFunctionUsage.Or)
        {
            // AddConditionalAttribute combines this function with any existing condition according
            // to the usage mode. The factory is used only when a new attribute is needed.
            propDesc.AddConditionalAttribute<DisabledAttribute>(() => new DisabledAttribute(conditionFunc), conditionFunc,
                conditionalFunctionUsage);

            return propDesc;
        }

        /// <summary>
        /// Установка запрет на редактирование бизнесового объекта
        /// </summary>
        /// <param name="propDesc">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static PropertyMetadataDescriptor SetBusinessDisabled(this PropertyMetadataDescriptor propDesc)
        {
            if (propDesc == null)
            {
                throw new ArgumentNullException(nameof(propDesc));
            }
            //type of viewModel.Entity
            var entityType = typeof(IEntityWithExtenders).IsAssignableFrom(propDesc.OwnerPropertyType)
                ? propDesc.OwnerPropertyType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>))
                .GetGenericArguments()[0]
                : propDesc.OwnerPropertyType;

            // конвертируем пространство имен с viewModel в businessEntity и запоминаем имя класса
            if (ViewModelHelper.IsViewModel(entityType))
            {
                entityType = entityType.GetBusinessEntityTypeFromViewModel();
            }
            // The business rule check applies only to entities or Cmp owners, and never to a
            // property that is itself a Cmp.
            if (!typeof(IEntity).IsAssignableFrom(entityType) && !typeof(Cmp).IsAssignableFrom(entityType) ||
                typeof (Cmp).IsAssignableFrom(propDesc.PropertyType))
            {
                return propDesc;
            }

            // An explicit disabled setting already on the property wins over the business rule.
            if (propDesc.GetAttributesOfType<DisabledAttribute>().Any())
            {
                return propDesc;
            }
            // The check runs at render time for the current record, so read-only state can differ
            // per record. Passing true marks the result as set by the validator.
            propDesc.AddAttribute(new DisabledAttribute((htmlHelper, model) =>
            {
                if (!(htmlHelper.ViewData.Model is IEntityWithExtenders currEntity))
                {
                    return false; //значит не еняли модель
                }
                // Properties reached through Entity. are addressed by their path inside the
                // entity. For example, owner "Entity.Address" and property "City" give
                // "Address.City".
                var path = propDesc.OwnerPropertyName?.StartsWith("Entity.", StringComparison.InvariantCulture) == true
                    ? propDesc.OwnerPropertyName.Replace("Entity.", "") + "." + propDesc.PropertyName
                    : propDesc.PropertyName;
                var master = currEntity.MasterEntity;
                object errorMessage;
                if (entityType.IsGenericInterfaceImplementation(typeof(IUDFViewModel<,,>)))
                {   //если UDF через viewmodel
                    var udfEntityType = entityType.GenericTypeArguments[1].GetBusinessEntityTypeFromViewModel();
                    var udfEntityBalayazhType =
                        IocContainer.Get(typeof(IEntityUDF<>).MakeGenericType(udfEntityType)).GetType();
                    //BL работает только с одним реальным UDF, который передавался в модифицированном (смоделированном) BL
                    //проблема в том, что, по факту, этот смоделированный UDF являет собой совокупность всех UDFDBX указанного типа из связанного ЖЦ
                    //но при этом не содержит нужного DBX, который потом должен сохраниться, из-за чего и все таблицы, потом в итоге НЕ переведутся
                    // -- поэтому объединяем все значения переданного смоделированного UDF и соответсвующего нужного реального (который вылетит из перевода PerformSubStatus в BL)
                    var currUdfCode = (string)(model.GetPropertyValue("Code"));
                    // The UDF for this row is picked by matching its Code with the Code of the
                    // rendered model.
                    var currUDF = currEntity.UDFs?.FirstOrDefault(x => x.Code == currUdfCode);
                    if (currUDF != null)
                    {
                        if (currEntity.MasterEntity is IViewModel viewModel)
                        {
                            // An Owner is created when missing so that MapToModel and the copy
                            // below have a value to pass on.
                            viewModel.Owner = viewModel.Owner ?? (IEntity)Activator.CreateInstance(udfEntityType);
                            viewModel.MapToModel(); //суем Owner в UDPшку
                            var udf = (IEntityUDFBase)Activator.CreateInstance(udfEntityBalayazhType);
                            // The copy gets an Id of type UdfId<UDFDef, entity type>, built
                            // through a non-public constructor. The Id of the source is not
                            // copied.
                            var udfId = Activator.CreateInstance(typeof(UdfId<,>).MakeGenericType(typeof(UDFDef), udfEntityType), true);
                            udfEntityBalayazhType.GetPropertyOrRaise("Id").SetValue(udf, udfId);
                            // Every writable property except Id is copied. Owner comes from the
                            // view model rather than from the source UDF.
                            foreach (var p in currUDF.GetType().GetProperties().Where(p => p.CanWrite && p.Name != "Id"))
                            {
                                if (p.Name == "Owner")
                                {
                                    udfEntityBalayazhType.GetProperty(p.Name, udfEntityType).SetValue(udf, viewModel.Owner);
                                }
                                else
                                {
                                    udfEntityBalayazhType.GetProperty(p.Name, p.PropertyType).SetValue(udf, p.GetValue(currUDF));
                                }
                            }
                            currUDF = udf;
                        }
                    }
                    var isRead = BaseEntityEditabilityBuilder.IsFieldReadOnly(currUDF, path, out _, out errorMessage, udfEntityBalayazhType);
                    // When the field is read-only, the rule message is added to the field's HTML
                    // attributes so the user can see why it is locked.
                    if (isRead) // если поле readOnly
                    {
                        propDesc.SetAdditionalHtmlAttributes(errorMessage, AdditionType.AddToExisting, true);
                    }
                    return isRead;
                }
                var currExtender = currEntity.Extenders.FirstOrDefault(e =>
                {
                    var type = e.Key;
                    if (ViewModelHelper.IsViewModel(type))
                        type = type.GetBusinessEntityTypeFromViewModel();
                    return type == entityType;
                }).Value;
                // With neither a master nor a matching extender there is nothing to check, so the
                // field stays editable.
                if (master == null && currExtender == null)
                {
                    return false;
                }
                if (currExtender != null && currExtender.Master == null)
                {
                    // An extender without a master gets the current master, so the rules see the
                    // whole record.
                    currExtender.Master = master;   // из-за повторного открытия карточки
                }
                // For Cmp owners, the rules are looked up on the business type of the master, not
                // on the Cmp itself.
                var ruleType = entityType;
                if (typeof(Cmp).IsAssignableFrom(entityType) && master != null)
                {
                    ruleType = master.GetTypeUnproxied().GetBusinessEntityTypeFromViewModel();
                }
                // The matching extender is checked when one exists, and the master otherwise.
                var returnValue = BaseEntityEditabilityBuilder.IsFieldReadOnly(((IEntity)currExtender) ?? master, path, out _, out errorMessage, ruleType);
                if (returnValue)
                {
                    propDesc.SetAdditionalHtmlAttributes(errorMessage, AdditionType.AddToExisting, true);
                }
                return returnValue;
            }, true));
            return propDesc;
        }

        /// <summary>
        /// Устанавлиевает значение возможности редактирования
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="editable">Возможность редактирования</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetEditable(this PropertyMetadataDescriptor propertyDescriptor, bool editable = true)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // Replaces any earlier EditableAttribute, so the last call wins.
            propertyDescriptor.AddAttribute(new EditableAttribute(editable), true);
            return propertyDescriptor;
        }

        /// <summary>
        /// Устанавливает исключитьельно читаемое значение
        /// </summary>
        /// <param name="propertyDescriptor">Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></param>
        /// <param name="isReadOnly">Только на чтение</param>
        /// <returns>Дескриптор свойства модели. <see cref="PropertyMetadataDescriptor"/></returns>
        public static PropertyMetadataDescriptor SetReadOnly
            (this PropertyMetadataDescriptor propertyDescriptor, bool isReadOnly = true)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // Appended without replacement, so earlier ReadOnlyAttribute instances stay.
            propertyDescriptor.AddAttribute(new ReadOnlyAttribute(isReadOnly));
            return propertyDescriptor;
        }
    }
}
