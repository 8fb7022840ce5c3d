/*
 * Attributes that give classes, methods and properties localized display text by looking up keys
 * in resource types. DisplayEntityNameAttribute and EntityActionAvailabilityAttribute pass their
 * key or format to the shared base lookup. DisplayResourceAttribute holds an ordered list of
 * resource types and returns the first matching string. EntityDisplayTextAttribute fills an
 * invariant-culture composite template with values read through property paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

using MiroLin.Tools;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// Атрибут для указания локализованного описания класса (текста инфоблока кнопки) или методов, которые не являются действиями контроллера
    /// а также для переопределения инфобоксов для некоторых действий в контроллере
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class DisplayEntityNameAttribute : BaseLocalizedMessageAttribute
    {
        /// <param name="key">Ключ в ресурсах</param>
        public DisplayEntityNameAttribute(string key, Type type) : base(key, type) { }

        public string GetEntityDisplayName() => GetLocalizedMessage();

        public string GetEntityDisplayNameForCult(CultureInfo culture) => GetLocalizedMessageForCult(culture);
    }

    /// <summary>
    /// Атрибут для указания локализованного описания класса
    /// а также для переопределения локализации для всех свойств класса
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DisplayResourceAttribute : Attribute
    {
        public DisplayResourceAttribute(params Type[] typesSR)
        {
            // Listing Missing leaves SRTypes null, which makes the class non-localizable.
            // Otherwise SR is appended when absent, so it is searched after the given types.
            var list = typesSR.ToList();
            if (list.Contains(typeof(Missing)))
                return;
            if (!list.Contains(typeof(SR)))
                list.Add(typeof(SR));
            SRTypes = new List<Type>(list);
        }

        public bool NonLocalizable => SRTypes == null || SRTypes.Count == 0 || SRTypes.Contains(typeof(Missing));

        public IReadOnlyList<Type> SRTypes { get; }

        public string GetDisplayName(string key)
        {
            // A nonzero setting replaces text with an "l:" marker plus the key, for showing keys
            // instead of translations.
            if (LocalizationHelper.DisplayLocalizationConst() != 0)
                return "l:" + key;
            if (SRTypes == null)
                return null;
            foreach (Type srType in SRTypes)
            {
                var resourceDictionary = LocalizationHelper.GetStringFastAccessor(srType);
                if (resourceDictionary != null)
                {
                    // When a fast accessor exists, a null result moves on to the next type without
                    // trying reflection on this one.
                    var getText = resourceDictionary(key);
                    if (getText == null)
                        continue;
                    return getText;
                }

                // Fallback reads a static property of that name, for types without a fast
                // accessor.
                PropertyInfo property = srType.GetProperty(key);
                if (property != null)
                    return (string)property.GetValue(null, null);
            }

            // Returns null when no type has the key, whereas GetDisplayNameForCult returns the key
            // itself.
            return null;
        }

        public string GetDisplayNameForCult(string key, CultureInfo culture)
        {
            if (LocalizationHelper.DisplayLocalizationConst() != 0)
                return "l:" + key;
            // Only public static properties declared directly on the type count, and the first
            // type that has one wins.
            var srType = SRTypes?.FirstOrDefault(sr => sr.GetProperty(key, BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly) != null);
            if (srType == null)
                return key;
            return BaseLocalizedMessageAttribute._getLocalizationResourceManager(srType).GetString(key, culture);
        }
    }

    /// <summary>
    /// Атрибут для указания локализованного описания ошибки об отсутствии возможности использования кнопки действия на контроллере
    /// задается для разных методов контроллера
    /// В зависимости от объекта данные будут браться из разных ресурсов
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public sealed class EntityActionAvailabilityAttribute : BaseLocalizedMessageAttribute
    {
        public EntityActionAvailabilityAttribute(string key, Type type) : base(key, type) { }

        public EntityActionAvailabilityAttribute(string format, string[] args, Type type) : base(format, args, type) { }

        public string GetErrorMessage() => GetLocalizedMessage();

        public string GetErrorMessageForCult(CultureInfo culture) => GetLocalizedMessageForCult(culture);
    }


    /// <summary>
    /// Атрибут для указания текстового шаблона для отображения сущности
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false)]
    public class EntityDisplayTextAttribute : Attribute
    {

        public string Template { get; }

        public PropertyPathInfo[] SubPropertyPaths { get; }

        /// <summary>
        /// Template placeholders {0}, {1}, … refer to the paths in array order.
        /// </summary>
        public EntityDisplayTextAttribute(string template, PropertyPathInfo[] subPropertyPaths)
        {
            SubPropertyPaths = subPropertyPaths;
            Template = template;
        }

        public EntityDisplayTextAttribute(Type entityType, string template, string[] subPropertyPaths)

            : this(template, subPropertyPaths.Select(p => new PropertyPathInfo(entityType, p)).ToArray()) { }

        public Object[] GetPropertyValues(Object entityObject) => SubPropertyPaths.Select(path => path.GetPropertyValueForEntityObject(entityObject, false)).ToArray();

        /// <summary>
        /// Fills the placeholders with each path's field-name form instead of values.
        /// </summary>
        public string GetDisplayTextTemplate() => string.Format(Cult.Inv(), Template, SubPropertyPaths.Select(ppi => (object)ppi.PropertyPath_AsFieldName).ToArray());

        /// <summary>
        /// Trim drops spaces left by empty values. Example: "{0} {1}" with "Box" and null gives
        /// "Box " and then "Box".
        /// </summary>
        public string GetEntityDisplayTextFor(object entityObject, Object[] propertyValues) => string.Format(Cult.Inv(), Template, propertyValues).Trim();

        public string GetEntityDisplayTextFor(object entityObject) => GetEntityDisplayTextFor(entityObject, GetPropertyValues(entityObject));

        /// <summary>
        /// Same formatting, but values are read from a generated object through each path's dynamic
        /// accessor.
        /// </summary>
        public string GetEntityDisplayTextForDynamic(object generatedObject) => string.Format(Cult.Inv(), Template, SubPropertyPaths.Select(path => path.GetPropertyValueForDynamicObject(generatedObject)).ToArray()).Trim();
    }
}
