/*
 * Copies, by reflection, the value of one property of an entity into another: each public instance
 * property marked with DenormalizedOnAttribute receives the current value of the property the
 * attribute names. FillDenormalizedPropertiesByValues looks up the pair set for the entity's
 * runtime type in a static cache, passing GetPropertyDenormalizationInfos to GetOrAdd as the
 * factory. DoDenormalization then reads each source getter and writes the value into the target
 * setter. A misconfigured attribute throws BLException while the type is scanned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MiroLin.Tools;
using JetBrains.Annotations;

namespace MiroLin.BL.Denormalization
{
    /// <summary>
    /// Holds one target (PropertyMain), its source (PropertyWithValue) and the attribute that links
    /// them.
    /// </summary>
    internal class PropertyDenormalizationInfo
    {
        public PropertyInfo PropertyMain { get; set; }
        public PropertyInfo PropertyWithValue { get; set; }
        public DenormalizedOnAttribute Attribute { get; set; }
    }

    /// <summary>
    /// Entries are equal when they target the same PropertyMain, so a set holds at most one source
    /// per target; the source property and the attribute play no part in equality.
    /// </summary>
    internal class PropertyDenormalizationInfoComparer: IEqualityComparer<PropertyDenormalizationInfo>
    {
        public bool Equals(PropertyDenormalizationInfo x, PropertyDenormalizationInfo y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }

            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            return x.PropertyMain == y.PropertyMain;
        }

        public int GetHashCode(PropertyDenormalizationInfo obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return obj.PropertyMain.GetHashCode();
        }
    }

    public static class DenormalizationProcessor
    {
        /// <summary>
        /// Dictionary of PropInfo containers (PropInfo affected by [Denormalizable] attribute), by EntType
        /// </summary>
        private static readonly SimpleCache<Type, HashSet<PropertyDenormalizationInfo>> _denormalizationClassMap = new("DenormalizationProcessor#_denormalizationClassMap", true);

        public static void FillDenormalizedPropertiesByValues(IEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            
            // The runtime type is the key, so properties declared on derived entity types are
            // found too.
            HashSet<PropertyDenormalizationInfo> props2Denormalize = _denormalizationClassMap.GetOrAdd(entity.GetType(), GetPropertyDenormalizationInfos);

            DoDenormalization(entity, props2Denormalize);
        }

        private static void DoDenormalization(IEntity entity, HashSet<PropertyDenormalizationInfo> props2Denormalize)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (props2Denormalize == null)
            {
                throw new ArgumentNullException(nameof(props2Denormalize));
            }
            
            foreach (var prop in props2Denormalize)
            {
                try
                {
                    // For a static source property, reflection ignores the entity argument. The
                    // value is written unchanged, because the scan required both properties to
                    // have identical types.
                    var val = prop.PropertyWithValue.GetMethod.Invoke(entity, null);
                    prop.PropertyMain.SetMethod.Invoke(entity, new[] {val});
                }
                catch (Exception)
                {
                }
            }
        }

        private static HashSet<PropertyDenormalizationInfo> GetPropertyDenormalizationInfos(Type entType)
        {
            HashSet<PropertyDenormalizationInfo> result = new(new PropertyDenormalizationInfoComparer());

            // Targets are public instance properties, inherited public ones included.
            foreach (var prop in entType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var denormalizationAttr = prop.GetCustomAttribute<DenormalizedOnAttribute>();

                if (denormalizationAttr != null)
                {
                    // ~BindingFlags.Default sets every flag, and DeclaredOnly is cleared, so inherited,
                    // non-public and static source properties are found too.
                    var propertyWithValues = entType.GetProperty(denormalizationAttr.GetValueFromPropName, ~BindingFlags.Default & ~BindingFlags.DeclaredOnly);

                    // The flags above include IgnoreCase, so the attribute's name matches
                    // case-insensitively; no match aborts the scan of the whole type.
                    if (propertyWithValues == null)
                    {
                        throw new BLException("Property " + denormalizationAttr.GetValueFromPropName + " was not found in type " + entType.AssemblyQualifiedName);
                    }
                    
                    // Types must be identical: int and int?, or a base class and its subclass, are
                    // rejected even though assignment would work.
                    if (propertyWithValues.PropertyType != prop.PropertyType)
                    {
                        throw new BLException(string.Format("Denormalization types are not the same: {0} and {1} in type {2}",propertyWithValues.PropertyType, prop.PropertyType, entType));
                    }

                    result.Add(new PropertyDenormalizationInfo
                    {
                        Attribute = denormalizationAttr,
                        PropertyMain = prop,
                        PropertyWithValue = propertyWithValues
                    });
                }
            }

            return result;
        }
    }

    /// <summary>
    /// _GetValueFromPropName - имя свойства, чзначением которого мы обновим свойство, помеченное данным атрибутом
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [MeansImplicitUse]
    public sealed class DenormalizedOnAttribute: Attribute
    {
        public DenormalizedOnAttribute(string getValueFromPropName)
        {
            GetValueFromPropName = getValueFromPropName;
        }
        
        public string GetValueFromPropName { get; set; }
    }
}
