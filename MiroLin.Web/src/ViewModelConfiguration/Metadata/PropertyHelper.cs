/*
 * Reflection helpers for property paths and select lists. GetPropertyMetadata takes a lambda such
 * as x => x.Owner.Address.City and returns the last property's name and type, together with the
 * dotted path of the properties in front of it and the type it is read from, and GetPropertyName
 * joins those two parts. TryGetEnumerablePropertyInfoBy parses an indexed segment like "Items[3]",
 * which ModelMetadataExtentions uses when walking paths. The list builders turn enums or entities
 * into SelectListItem lists, and every entity list begins with the shared EmptyListItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    public class PropertyHelper : BasePropertyHelper
    {
        /// <summary>
        /// For x =&gt; x.A.B.C the result is "A.B" + "." + "C" = "A.B.C". For x =&gt; x.C the owner
        /// path is null, so the result is ".C".
        /// </summary>
        public static string GetPropertyName<T, TProperty>(
            Expression<Func<T, TProperty>> property)
        {
            var metadata = GetPropertyMetadata(property);
            return metadata.OwnerPropertyName + "." + metadata.PropertyName;
        }

        public static PropertyMetadata GetPropertyMetadata<T, TProperty>(
            Expression<Func<T, TProperty>> property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            var memberExpression = property.ToMemberExpression();
            if (memberExpression == null)
            {
                throw new ArgumentException(
                    "The lambda expression 'property' should point to a valid Property",
                    "property");
            }
            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo == null)
            {
                throw new ArgumentException(
                    "The lambda expression 'property' should point to a valid Property",
                    "property");
            }
            // The name of the final property; the loops below only collect the properties in front
            // of it.
            var name = propertyInfo.Name;

            Type propertyType;
            string supremoPropertyName = null;

            // Handles a cast inside the lambda, as in x => ((Derived)x.Base).Prop. The owner type
            // is the target type for 'as' and the operand's type for a conversion, and the owner
            // path is read from the expression inside the cast.
            if ((memberExpression.Expression.NodeType == ExpressionType.TypeAs) || (memberExpression.Expression.NodeType == ExpressionType.Convert))
            {
                var unaryExpression = memberExpression.Expression as UnaryExpression;
                if (unaryExpression != null)
                {
                    propertyType = unaryExpression.NodeType == ExpressionType.TypeAs ? unaryExpression.Type : unaryExpression.Operand.Type;
                    var memberExpressionOperand = unaryExpression.Operand as MemberExpression;
                    // Walks from the member nearest the cast toward the parameter and puts each
                    // name in front, so x.A.B yields "A.B". A member that is not a property, such
                    // as a field, stops the walk.
                    while (memberExpressionOperand != null)
                    {
                        propertyInfo = memberExpressionOperand.Member as PropertyInfo;
                        if (propertyInfo == null)
                        {
                            break;
                        }
                        if (string.IsNullOrWhiteSpace(supremoPropertyName))
                        {
                            supremoPropertyName = propertyInfo.Name;
                        }
                        else
                        {
                            supremoPropertyName = propertyInfo.Name + "." + supremoPropertyName;
                        }
                        memberExpressionOperand = memberExpressionOperand.Expression as MemberExpression;
                    }
                    return new PropertyMetadata
                    {
                        PropertyName = name,
                        PropertyType = property.Body.Type,
                        OwnerPropertyName = supremoPropertyName,
                        OwnerPropertyType = propertyType
                    };
                }
            }
            // Without a cast, the owner type is the static type of the expression the property is
            // read from.
            propertyType = memberExpression.Expression.Type;
            var innerExpression = memberExpression;
            // The walk starts one level above the final property so that its name does not appear
            // in the owner path.
            innerExpression = innerExpression.Expression as MemberExpression;
            while (innerExpression != null)
            {
                propertyInfo = innerExpression.Member as PropertyInfo;
                if (propertyInfo == null)
                {
                    break;
                }
                if (string.IsNullOrWhiteSpace(supremoPropertyName))
                {
                    supremoPropertyName = propertyInfo.Name;
                }
                else
                {
                    supremoPropertyName = propertyInfo.Name + "." + supremoPropertyName;
                }
                innerExpression = innerExpression.Expression as MemberExpression;
            }
            return new PropertyMetadata
            {
                PropertyName = name,
                PropertyType = property.Body.Type,
                OwnerPropertyName = supremoPropertyName,
                OwnerPropertyType = propertyType
            };
        }

        /// <summary>
        /// Returns the text after the last dot, so "Owner.Address.City" gives "City". A name
        /// without a dot is returned whole.
        /// </summary>
        public static string GetPropertyBy(string expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }
            var ind = expression.LastIndexOf('.');
            if (ind >= 0)
            {
                return expression.Substring(ind + 1);
            }
            return expression;
        }

        /// <summary>
        /// "Items[3]" gives ("Items", 3) and true. A missing or leading "[" gives false with an
        /// empty name, while a missing "]" or one before the "[" gives false with the name already
        /// set. A non-numeric index such as "Items[x]" still returns true, with index 0.
        /// </summary>
        public static bool TryGetEnumerablePropertyInfoBy(string name, out (string, int) enumerablePi)
        {
            enumerablePi = (string.Empty, 0);
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            var bi = name.IndexOf("[", StringComparison.InvariantCulture);
            if (bi <= 0)
            {
                return false;
            }
            enumerablePi.Item1 = name.Remove(bi);
            var ei = name.IndexOf("]", StringComparison.InvariantCulture);
            if (ei <= 0 || bi > ei)
            {
                return false;
            }
            if (int.TryParse(name.Substring(bi + 1, ei - bi - 1), out var n))
            {
                enumerablePi.Item2 = n;
            }
            return true;
        }

        /// <summary>
        /// Item values are the numeric values as text, so a member with value 2 gives "2". Neither
        /// enum builder adds an empty item for a valid enum, but a null or non-enum type gets the
        /// shared list holding only EmptyListItem.
        /// </summary>
        public static IList<SelectListItem> GetEnumListWithUnderlayingType(Type enumType)
        {
            if (enumType == null || !enumType.IsEnum)
            {
                return _listyWithEmptyListItem;
            }
            var enumUnderlayingType = Enum.GetUnderlyingType(enumType);
            // Only public static fields are enum members, which leaves out the instance value__
            // field.
            var list = enumType.GetFields(
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f =>
                    new SelectListItem
                    {
                        Text = GetEnumFieldDisplayName(f),
                        Value = Convert.ChangeType(f.GetValue(null), enumUnderlayingType).ToString()
                    })
                .ToList();
            return list;
        }

        /// <summary>
        /// Same as above, but item values are the member names, so binding posts back the name.
        /// </summary>
        public static IList<SelectListItem> GetEnumList(Type enumType)
        {
            if (enumType == null || !enumType.IsEnum)
            {
                return _listyWithEmptyListItem;
            }
            var list = enumType.GetFields(
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f =>
                    new SelectListItem
                    {
                        Text = GetEnumFieldDisplayName(f),
                        Value = f.Name
                    })
                .ToList();
            return list;
        }

        /// <summary>
        /// DisplayAttribute.GetName can return a localized name; without the attribute, the field
        /// name is used.
        /// </summary>
        private static string GetEnumFieldDisplayName(System.Reflection.FieldInfo field)
        {
            var attribute = field.GetCustomAttribute<DisplayAttribute>();
            if (attribute != null)
            {
                return attribute.GetName();
            }
            return field.Name;
        }

        /// <summary>
        /// A null or empty sequence gets the shared one-item list. Otherwise a new list starts with
        /// EmptyListItem and adds each non-null entity that TryGetIdTextAndValueByEntity accepts.
        /// </summary>
        public static IList<SelectListItem> GetSelectListFromEntityList(IEnumerable entityList)
        {
            if (entityList == null)
            {
                return _listyWithEmptyListItem;
            }
            var entities = entityList
                .OfType<object>()
                .ToList();
            if (entities.Count == 0)
            {
                return _listyWithEmptyListItem;
            }
            var result = new List<SelectListItem> { EmptyListItem };
            var text = string.Empty;
            var value = string.Empty;
            // text and value are captured variables: Where fills them for an entity and Select
            // reads them right after. This works because LINQ passes each element through both
            // steps before taking the next one.
            result.AddRange(entities
                .Where(entity => entity != null)
                .Where(entity => TryGetIdTextAndValueByEntity(entity, out text, out value))
                .Select(entity => new SelectListItem { Text = text, Value = value }));
            return result;
        }

        /// <summary>
        /// String-keyed entities use their Id as both text and value. IListEntity items use Code as
        /// text and the IEntity Id as value, and anything else is rejected.
        /// </summary>
        public static bool TryGetIdTextAndValueByEntity(object entity, out string text, out string value)
        {
            text = value = string.Empty;
            if (entity == null)
            {
                return false;
            }
            var entityType = entity.GetType();
            if (entity is IEntity<string> stringEntity)
            {
                text = value = stringEntity.Id;
                return true;
            }
            if (!(entity is IListEntity listEntity))
            {
                return false;
            }
            value = GetIdBy(entityType, entity);
            text = listEntity.Code;
            return true;
        }

        /// <summary>
        /// An IEntity gives its Id as text; any other object gives an empty string.
        /// </summary>
        public static string GetIdBy(Type entityType, object entity)
        {
            if (entity is IEntity intEntity)
            {
                return intEntity.Id.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// A single shared instance: every empty list and every entity list holds this same object,
        /// so changing its Selected flag affects all of them.
        /// </summary>
        public static SelectListItem EmptyListItem { get; } = new SelectListItem { Text = "<Null>", Value = "-1", Selected = true };

        /// <summary>
        /// This list is returned as-is by several methods, so callers share one instance, and
        /// adding to it changes what later callers get.
        /// </summary>
        private static readonly List<SelectListItem> _listyWithEmptyListItem = new List<SelectListItem> { EmptyListItem };
    }
}
