/*
 * Fluent extensions that mark a property descriptor as deletable-only, either with a fixed flag or
 * with a predicate merged into any existing one.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class DeletableOnlyPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetDeletableOnly(this PropertyMetadataDescriptor propertyDescriptor, bool deleteOnly = true)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // Passing false removes any existing attribute instead of storing a false flag, so
            // IsDeletable then returns false because the key is missing.
            if (deleteOnly)
                propertyDescriptor.AddAttribute(new DeletableOnlyAttribute(deleteOnly));
            else
                propertyDescriptor.RemoveExistingAttribute<DeletableOnlyAttribute>();

            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetDeletableOnly(this PropertyMetadataDescriptor propDesc,
            Func<System.Web.Mvc.HtmlHelper, object, bool> conditionFunc, ConditionalFunctionUsage conditionalFunctionUsage = ConditionalFunctionUsage.Or)
        {
            // conditionFunc is passed twice: inside the factory, which is used when no attribute
            // exists or on Replace, and directly, where it is ANDed or ORed into an existing
            // attribute.
            EditablePropertyDescriptor.AddConditionalAttribute(propDesc, 
                () => new DeletableOnlyAttribute(conditionFunc) , conditionFunc, conditionalFunctionUsage);

            return propDesc;
        }
    }
}
