/*
 * Stores a per-property boolean flag in MVC model metadata, either as a fixed value or as a
 * predicate over the HtmlHelper and the model's container, under a key that each subclass
 * supplies. Predicates can be combined with AND or OR after the attribute is created. IsSet
 * evaluates a stored predicate once and replaces it with its bool result.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ConditionalAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Key under which Process stores the flag or predicate and under which IsSet looks it up.
        /// </summary>
        protected abstract string AttributeName { get; }

        /// <summary>
        /// Fixed flag used when no ConditionFunc is set; it is also the first operand when And/Or
        /// combine a first predicate.
        /// </summary>
        public bool AttributeValue { get; protected set; } = false;
        public Func<HtmlHelper, object, bool> ConditionFunc { get; protected set; }

        /// <summary>
        /// Defaults to a fixed true flag.
        /// </summary>
        protected ConditionalAttribute() : this(true)
        {
        }

        protected ConditionalAttribute(Func<HtmlHelper, object, bool> conditionFunc)
        {
            ConditionFunc = conditionFunc;
        }

        protected ConditionalAttribute(bool notSave)
        {
            AttributeValue = notSave;
        }

        public virtual void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            // A predicate takes priority: when one is set, AttributeValue is not stored.
            // Dictionary.Add throws if the key is already present.
            if (ConditionFunc == null)
            {
                metadata.AdditionalValues.Add(AttributeName, AttributeValue);
                return;
            }

            metadata.AdditionalValues.Add(AttributeName, ConditionFunc);
        }

        internal void AndConditionalFunction(Func<HtmlHelper, object, bool> conditionFunc)
        {
            // The current predicate and flag are copied into locals so the combined lambda
            // captures them rather than the property; otherwise the new ConditionFunc would call
            // itself. A missing predicate becomes one that returns the fixed flag. For example,
            // flag true then And with g gives true && g, which behaves like g.
            var f = ConditionFunc;
            var value = AttributeValue;
            if (f == null) f = (h, model) => value;

            ConditionFunc = null;

            Expression<Func<HtmlHelper, object, bool>> s = (h, model) => f(h, model) && conditionFunc(h, model);

            ConditionFunc = s.Compile();
        }

        internal void OrConditionalFunction(Func<HtmlHelper, object, bool> conditionFunc)
        {
            var f = ConditionFunc;
            var value = AttributeValue;
            if (f == null) f = (h, model) => value;

            ConditionFunc = null;

            // With no earlier predicate and flag true, the result is true || g, which is always
            // true, so g is never evaluated.
            Expression<Func<HtmlHelper, object, bool>> s = (h, model) => f(h, model) || conditionFunc(h, model);

            ConditionFunc = s.Compile();
        }

        protected static bool IsSet(HtmlHelper helper, ModelMetadata property, string attributeName)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));


            // A missing key means the flag is off.
            if (!property.AdditionalValues.TryGetValue(attributeName, out var v))
                return false;

            // A value that is not a predicate must be a bool; any other type makes the cast throw.
            var f = v as Func<HtmlHelper, object, bool>;
            if (f == null)
                return (bool)v;

            // The predicate runs against the container object, and its result overwrites the
            // dictionary entry, so later calls on the same metadata return that cached bool
            // without evaluating the predicate again.
            var result = f(helper, property.Container);
            property.AdditionalValues[attributeName] = result;

            return result;
        }
    }
}
