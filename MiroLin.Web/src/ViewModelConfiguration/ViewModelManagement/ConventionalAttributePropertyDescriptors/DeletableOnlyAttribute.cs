/*
 * Conditional flag stored under the DeletableOnly key, either fixed or computed by a predicate,
 * with a static reader that resolves it for a property's metadata.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    internal sealed class DeletableOnlyAttribute : ConditionalAttribute
    {
        const string ATTR_NAME = "DeletableOnly";

        protected override string AttributeName => ATTR_NAME;

        public DeletableOnlyAttribute(Func<HtmlHelper, object, bool> conditionFunc) : base(conditionFunc)
        {
        }

        public DeletableOnlyAttribute(bool notSave) : base(notSave)
        {
        }

        public static bool IsDeletable(HtmlHelper helper, ModelMetadata property)
        {
            // Returns false when the attribute was never applied; a stored predicate is evaluated
            // once and cached.
            return IsSet(helper, property, ATTR_NAME);
        }
    }
}
