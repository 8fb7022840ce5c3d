using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace MiroLin.BL.EntityConfiguration
{
    /// <summary>
    /// Contains property attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EntityPropertyAttribute : EntityConfigurationAttribute
    {
        #region Private Fields

        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        private IList<EntityPropertyAttribute> _mExtendingAttributesList;

        #endregion

        #region Constructors

        private EntityPropertyAttribute()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityPropertyAttribute"/> class.
        /// </summary>
        /// <param name="getProperty">The expression to find the property.</param>
        public EntityPropertyAttribute(LambdaExpression getProperty)
        {
            PropertyExpression = getProperty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the extending attributes.
        /// </summary>
        public IList<EntityPropertyAttribute> ExtendingAttributes => new List<EntityPropertyAttribute>(ExtendingAttributesList);

        protected IList<EntityPropertyAttribute> ExtendingAttributesList => _mExtendingAttributesList ?? (_mExtendingAttributesList = new List<EntityPropertyAttribute>());

        /// <summary>
        /// Gets the expression that selects the property.
        /// </summary>
        protected internal LambdaExpression PropertyExpression { get; protected set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an extending attribute.
        /// </summary>
        public void AddExtendingAttribute(EntityPropertyAttribute attribute)
        {
            ExtendingAttributesList.Add(attribute);
        }

        #endregion

        /// <summary>
        /// Determines whether the in parameter expression trees match the expression trees in the object
        /// </summary>
        /// <param name="expr">The in parameter.</param>
        /// <param name="isEntityWithExtenders">if set to <c>true</c> [is entity with extenders].</param>
        public bool IsPropertyAttribute(LambdaExpression expr, bool isEntityWithExtenders = false)
        {
            if (expr == null)
            {
                throw new ArgumentNullException(nameof(expr));
            }

            var propertyExpression = isEntityWithExtenders ? GetPropertyExpressionFromEntityWithExtenders(expr.ToString()) : GetPropertyExpression(expr.ToString());
            // Both sides are compared as text after removing the parameter prefix, so parameter
            // names don't matter. For example, "a => a.Price" and "b => b.Price" both reduce to
            // "Price".
            return (PropertyExpression.ReturnType == expr.ReturnType) && (string.CompareOrdinal(GetPropertyExpression(PropertyExpression.ToString()), propertyExpression) == 0);
        }

        /// <summary>
        /// Determines whether the in parameter property matches the expression trees in the object
        /// </summary>
        /// <param name="property">The in parameter.</param>
        /// <param name="isEntityWithExtenders">if set to <c>true</c> [is entity with extenders].</param>
        public bool IsPropertyAttribute(string property, bool isEntityWithExtenders = false)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            var propertyExpression = isEntityWithExtenders ? GetPropertyExpressionFromEntityWithExtenders(property) : GetPropertyExpression(property);

            return string.CompareOrdinal(GetPropertyExpression(PropertyExpression.ToString()), propertyExpression) == 0;
        }

        private static string GetPropertyExpressionFromEntityWithExtenders(string expressionStr)
        {
            if (expressionStr.IndexOf("=>", StringComparison.InvariantCulture) < 0)
            {
                return expressionStr;
            }
            var name = BasePropertyHelper.GetEntityNameOfEntityWithExtenders();
            var index2 = expressionStr.IndexOf(name, StringComparison.InvariantCulture);
            // Cuts the text after the extension-entity name and its following dot; trailing ')'
            // characters left by conversion wrappers are trimmed.
            return index2 >= 0 ? expressionStr.Substring(index2 + name.Length + 1).TrimEndChar(')') : expressionStr;
        }

        /// <summary>
        /// Gets the property expression as a string.
        /// </summary>
        public static string GetPropertyExpression(string expressionStr)
        {
            if (expressionStr == null)
            {
                throw new ArgumentNullException(nameof(expressionStr));
            }

            if (expressionStr.IndexOf("=>", StringComparison.InvariantCulture) < 0)
            {
                // A plain property name without "=>" is returned unchanged so it can be compared
                // directly with an expression.
                return expressionStr;
            }

            var index = expressionStr.IndexOf(".", StringComparison.InvariantCulture);
            return index >= 0 ? expressionStr.Substring(index + 1).TrimEndChar(')') : expressionStr;
        }
    }
}
