/*
 * Adds or merges a conditional attribute on a property descriptor. Replace discards any existing
 * attribute of the type and adds a fresh one. Otherwise the first call adds a new attribute, and
 * later calls combine their predicate with the existing attribute's predicate.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class EditablePropertyDescriptor
    {
        public static PropertyMetadataDescriptor AddConditionalAttribute<TAttribute>(
            this PropertyMetadataDescriptor propDesc, Func<TAttribute> createAttribute,
            Func<HtmlHelper, object, bool> conditionFunc, ConditionalFunctionUsage conditionalFunctionUsage = ConditionalFunctionUsage.Or)
            where TAttribute : ConditionalAttribute
        {
            if (propDesc == null)
                throw new ArgumentNullException(nameof(propDesc));

            if (createAttribute == null)
                throw new ArgumentNullException(nameof(createAttribute));

            if (conditionalFunctionUsage == ConditionalFunctionUsage.Replace)
            {
                propDesc.RemoveExistingAttribute<TAttribute>();
                propDesc.AddAttribute(createAttribute());
                return propDesc;
            }

            // Only the first attribute of the type is merged into, and createAttribute is not
            // called in that case.
            var existingAttr = propDesc.GetAttributesOfType<TAttribute>().FirstOrDefault();

            if (existingAttr == null)
            {
                propDesc.AddAttribute(createAttribute());
                return propDesc;
            }

            // Any usage other than And, including the default Or, ORs the predicates. For example,
            // a fixed flag of false followed by Or with g gives false || g.
            if (conditionalFunctionUsage == ConditionalFunctionUsage.And) 
                existingAttr.AndConditionalFunction(conditionFunc);
            else 
                existingAttr.OrConditionalFunction(conditionFunc);

            return propDesc;
        }
    }
}
